/// <summary>
/// Three elevation directions: Down is 0, Straight is 1 and Up is 2.
/// </summary>
public enum ElevationType
{
	Down,
	Straight,
	Up
}
