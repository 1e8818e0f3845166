/// <summary>
/// A level of the catalogue; its list position in PlayerData.LevelDatas equals its ID, and LevelName
/// is the scene Application.LoadLevel opens for it.
/// </summary>
public class LevelData
{
	public int ID { get; private set; }
	public string LevelName { get; private set; }
	public ItemStatus Status { get; set; }
	/// <summary>
	/// Set once the level has been finished through its green hole.
	/// </summary>
	public bool CompleteFlag { get; set; }

	public LevelData(int id, string levelName, ItemStatus status)
	{
		ID = id;
		LevelName = levelName;
		Status = status;
	}
}
