/// <summary>
/// Tutorial commands: None is 0, then Jump, Dash, AirDash and Roll take 1 to 4.
/// </summary>
public enum TutorialCommand
{
    None,
    Jump,
    Dash,
    AirDash,
    Roll
}
