/// <summary>
/// Saved state of one catalogue entry or achievement: Status is the (int)ItemStatus or
/// (int)AchievementStatus, Flag the completion, show or unlock flag.
/// </summary>
public class ShadowItemData
{
	public int ID { get; set; }
	public int Status { get; set; }
	public bool Flag { get; set; }
}
