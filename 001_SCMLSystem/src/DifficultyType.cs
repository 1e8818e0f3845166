/// <summary>
/// Easy, Medium and Hard are pinned to explicit values 0, 1 and 2.
/// </summary>
public enum DifficultyType
{
    Easy = 0,
    Medium = 1,
    Hard = 2
};
