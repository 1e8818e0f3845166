/// <summary>
/// Locked is pinned to 0, so an uninitialized item status reads as Locked.
/// </summary>
public enum ItemStatus
{
    Locked = 0,
    Unbought,
    Unlocked
};
