/// <summary>
/// Missile progress runs from None (0) through Launching (1) to Arrived (2).
/// </summary>
public enum MissileState
{
    None,
    Launching,
    Arrived
};
