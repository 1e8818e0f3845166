// Stand-in for the Facebook service helper (type of StatePlayer.FBMan). The Facebook service is not
// rebuilt here: posting a score only prints what would be posted.
using UnityEngine;

public class FBManager
{
	public void PostScore(int score)
	{
		Debug.Log("Facebook: would post score " + score);
	}
}
