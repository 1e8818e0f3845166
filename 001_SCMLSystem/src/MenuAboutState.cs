/// <summary>
/// Three about-menu pages, numbered 0 (About), 1 (FB) and 2 (Twitter).
/// </summary>
public enum MenuAboutState
{
    About,
    FB,
    Twitter
};
