/// <summary>
/// Price currency kinds; None comes last at value 2, not 0.
/// </summary>
public enum PriceType
{
    Biogel,
    DNA,
    None
};
