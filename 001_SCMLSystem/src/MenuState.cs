/// <summary>
/// Default is -1, so Front takes 0 and the later screens count up from there.
/// </summary>
public enum MenuState
{
    Default = -1,
    Front,
    MainMenu,
    HallofFame,
    Lounge,
    Stargazer,
    Laboratory,
};
