/// <summary>
/// Seven achievement categories, numbered 0 for Distance up to 6 for Map.
/// </summary>
public enum AchievementType
{
    Distance,
    Level,
    Platformer,
    Challenge,
    Biogel,
    Powerup,
    Map
};
