/// <summary>
/// Three daily challenge states; Uncompleted is 0, so an unset value reads as Uncompleted.
/// </summary>
public enum DailyChallengeStatus
{
    Uncompleted,
    New,
    Completed
};
