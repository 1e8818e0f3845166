/// <summary>
/// Four reward kinds, numbered 0 (Biogel) to 3 (Muncher).
/// </summary>
public enum RewardType
{
    Biogel,
    DNA,
    Character,
    Muncher
}
