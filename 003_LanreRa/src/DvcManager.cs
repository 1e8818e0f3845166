namespace LanreRa
{
    /// <summary>
    /// Device helper; GameCamera creates one, and nothing in the game calls a member of it.
    /// </summary>
    public class DvcManager
    {
    }
}
