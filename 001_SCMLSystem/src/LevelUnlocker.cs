/*
 * Marks the first PlayerData level whose ID equals LevelID as Unlocked; no match changes nothing.
 */
using UnityEngine;

public class LevelUnlocker : MonoBehaviour {

	public int LevelID;

	public void unlockLevel()
	{
		foreach(LevelData data in PlayerData.LevelDatas)
		{
			if(data.ID == LevelID)
			{
				data.Status = ItemStatus.Unlocked;
				break;
			}
		}
	}
}
