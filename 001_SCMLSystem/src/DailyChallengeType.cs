/// <summary>
/// Twenty-four daily challenge kinds with implicit values from 0 (Run) to 23 (Splicer); inserting a
/// member renumbers every later one.
/// </summary>
public enum DailyChallengeType
{
    Run,
    Distance,
    BiogelCollect,
    BiogelSpent,
    LevelUp,
    Jump,
    Airdash,
    Roll,
    Warpzone,
    SuperCharge,
    Shield,
    Muncher,
    LabItem,
    Greenhole,
    ReviveDNA,
    MapLevel,
    CharacterID,
    MuncherID,
    DiffCharacter,
    DiffMuncher,
    Death,
    DeathFall,
    Jetpack,
    Splicer
};
