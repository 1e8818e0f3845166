using System.Collections.Generic;

/// <summary>
/// A character of the catalogue; its list position in PlayerData.CharacterDatas equals its ID.
/// </summary>
public class CharaData
{
	public int ID { get; private set; }
	public string Name { get; private set; }
	public ItemStatus Status { get; set; }
	public List<Skill> Skills { get; private set; }

	public CharaData(int id, string name, ItemStatus status, List<Skill> skills)
	{
		ID = id;
		Name = name;
		Status = status;
		Skills = skills;
	}
}
