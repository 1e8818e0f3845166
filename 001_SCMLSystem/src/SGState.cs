/// <summary>
/// Four SG states, in order Buy, Unlock, Confirm and Insufficient, valued 0 to 3.
/// </summary>
public enum SGState
{
    Buy,
    Unlock,
    Confirm,
    Insufficient
};
