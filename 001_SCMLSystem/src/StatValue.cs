/// <summary>
/// One run stat. BaseValue comes from the stat's PowerUpLevel table (or StatePlayer's default), Boost
/// from the selected character's skills (StatePlayer.setBoostValues); the run reads Value.
/// </summary>
public class StatValue
{
	public float BaseValue { get; set; }
	public float Boost { get; set; }
	public float Value { get { return BaseValue + Boost; } }

	public StatValue(float baseValue)
	{
		BaseValue = baseValue;
	}
}
