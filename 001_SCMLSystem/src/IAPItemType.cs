/// <summary>
/// Four item kinds for IAP, numbered 0 (Level) to 3 (DNA).
/// </summary>
public enum IAPItemType
{
    Level,
    Character,
    Muncher,
    DNA
};
