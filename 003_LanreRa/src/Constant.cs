namespace LanreRa
{
    /// <summary>
    /// Tag names the game compares GameObject.tag with.
    /// </summary>
    public static class Constant
    {
        public const string Tag_Player = "Player";
        public const string Tag_Ground = "Ground";
        public const string Tag_Untagged = "Untagged";
    }
}
