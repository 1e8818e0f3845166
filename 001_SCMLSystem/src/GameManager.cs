/*
 * Global static slots for the map and warp spawn managers, three cameras, the player transform and
 * a pause flag; reference fields start null and PauseFlag starts false.
 */
using UnityEngine;

public static class GameManager
{	
	public static MapSpawnManager MapManager;
	public static WarpSpawnManager WarpManager;
	public static WarpzoneCamera WarpCamera;
	public static GameCamera GameCamera;
	public static UICamera UICamera;
	public static Transform Player;
	public static bool PauseFlag = false;
}
