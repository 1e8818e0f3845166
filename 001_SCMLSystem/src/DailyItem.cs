using System.Collections.Generic;

/// <summary>
/// Content unlocked only between a start and an end date of the current year (day and month,
/// both inclusive); its list position in PlayerData.DailyItems equals its ID.
/// </summary>
public class DailyItem
{
	public int ID { get; private set; }
	public int StartDay { get; private set; }
	public int StartMonth { get; private set; }
	public int EndDay { get; private set; }
	public int EndMonth { get; private set; }
	public List<IAPItem> Items { get; private set; }
	public bool IsUnlocked { get; set; }

	public DailyItem(int id, int startDay, int startMonth, int endDay, int endMonth, List<IAPItem> items)
	{
		ID = id;
		StartDay = startDay;
		StartMonth = startMonth;
		EndDay = endDay;
		EndMonth = endMonth;
		Items = items;
	}
}
