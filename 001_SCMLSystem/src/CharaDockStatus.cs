/// <summary>
/// Three docking moves for a character: Stay is 0, MoveLeft 1, MoveRight 2.
/// </summary>
public enum CharaDockStatus
{
    Stay,
    MoveLeft,
    MoveRight
}
