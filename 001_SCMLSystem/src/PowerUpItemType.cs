/// <summary>
/// Eight power-up item kinds, with EnergyInterval pinned to 0 and JetInterval at 7.
/// </summary>
public enum PowerUpItemType
{
    EnergyInterval = 0,
    EnergyAmount,
    ShieldInterval,
    ShieldAmount,
    MunchInterval,
    WarpDistance,
    SplicerInterval,
    JetInterval,
};
