/// <summary>
/// Pause menu modes; None is 0, so an unset field reads as None.
/// </summary>
public enum PauseMenuMode
{
    None,
    PauseMenu,
    DialogRestart,
    DialogMenu
};
