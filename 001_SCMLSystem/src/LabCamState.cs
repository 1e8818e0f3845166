/// <summary>
/// Four lab camera targets, numbered 0 (PowerUp) to 3 (Pack).
/// </summary>
public enum LabCamState
{
    PowerUp,
    Character,
    DNA,
    Pack
}
