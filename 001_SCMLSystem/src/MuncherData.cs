/// <summary>
/// A muncher of the catalogue; its list position in PlayerData.MuncherDatas equals its ID.
/// </summary>
public class MuncherData
{
	public int ID { get; private set; }
	public string Name { get; private set; }
	public ItemStatus Status { get; set; }

	public MuncherData(int id, string name, ItemStatus status)
	{
		ID = id;
		Name = name;
		Status = status;
	}
}
