/// <summary>
/// Four achievement states, implicitly numbered 0 (Hidden) through 3 (Completed).
/// </summary>
public enum AchievementStatus
{
    Hidden,
    Locked,
    New,
    Completed
};
