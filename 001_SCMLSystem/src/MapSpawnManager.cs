/*
 * Builds a side-scrolling level by chaining MapBlockManager instances end to start, places the
 * player on it, and keeps only a window of blocks near the player fully loaded. Awake calls
 * loadLevel, which lays out a start block, an optional tutorial block, then either a debug run of
 * one template or random blocks picked by difficulty, and finally a finish block, before starting
 * a character-spawn coroutine. During play, spawnMap loads components ahead of _currentblock and
 * queues block IDs behind it; Update hands that queue to destroyblock one entry at a time, using
 * _destroyflag so only one run is active. The warp and revive coroutines trim or rebuild MapBlocks
 * and reset _currentblock. Cross-object state flows through the static GameManager, PlayerData and
 * StatePlayer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapSpawnManager : MonoBehaviour 
{

	/// <summary>
	/// Size of the window of blocks around _currentblock whose components are loaded; spawnMap uses
	/// MaxBlock/2 on each side, and the list must exceed this count before anything is queued for
	/// destruction.
	/// </summary>
	public int MaxBlock=3;				//MAX BLOCKS INSTANCE WHICH ARE SPAWNED IN SCENE

	/// <summary>
	/// Spawned under the player for the beam-down animation in spawncharacter1 and reviveplayer,
	/// then destroyed 2.5 s after the camera starts following.
	/// </summary>
	public Transform BeamTemplate;
	/// <summary>
	/// Spawned just above the player in spawncharacter2; its Animator plays "blow" and it is
	/// destroyed 2.5 s later.
	/// </summary>
	public Transform PortalTemplate;
	/// <summary>
	/// Always placed at the origin with ID 0; its CharacterSpawn is where the first player spawn
	/// happens.
	/// </summary>
	public MapBlockManager BlockStart;

	/// <summary>
	/// Appended after the last generated block, and also rebuilt by arrangeblocks when a warp
	/// leaves no blocks ahead.
	/// </summary>
	public MapBlockManager BlockFinish;
	/// <summary>
	/// Instantiated by arrangeblocks at the end of the last warp block, so the level resumes from
	/// there.
	/// </summary>
	public MapBlockManager BlockWarp;
	/// <summary>
	/// Pool for random generation, sorted by Difficulty in initLevel; in debug mode only the entry
	/// at DebugID is used.
	/// </summary>
	public List<MapBlockManager> BlockTemplate;
	public List<Transform> PropTemplate;

	//PROPERTIES FOR DEBUGGING THIS CLASS ONLY
	//-----------------------------------------------
	public bool DebugMode;					//DEBUGGING MODE FOR MAP SPAWNING
	/// <summary>
	/// Index into BlockTemplate that is repeated DebugC times when DebugMode is on.
	/// </summary>
	public int DebugID;						//CURRENT MAP(ONLY THE BLOCKS HAVE INSERTED IN THE ID SECTION)
	public int DebugC=5;					//(DEBUG) MAX INSTANCE OF BLOCK WHICH WILL BE SPAWNED 
	//-----------------------------------------------


	//COUNTING TOTAL MAP WIDTH TO TERMINATE THE SPAWNING
	public float EasyCheckpoint=700;				
	/// <summary>
	/// The three values are added together, so they are x distances per band: with the defaults the
	/// bands end at x = 700, 1400 and 2100.
	/// </summary>
	public float MedCheckpoint=700;				
	public float HardCheckpoint=700;				

	/// <summary>
	/// Kept in ascending ID and x order; the code takes index 0 as the oldest block and the last
	/// index as the furthest one.
	/// </summary>
	[HideInInspector]public List<MapBlockManager> MapBlocks;			//LIST OF CURRENT BLOCKS INSIDE SCENE
	/// <summary>
	/// Holds the end of the newest block while the level is generated.
	/// </summary>
	[HideInInspector]public Vector3 EndPoint;
	/// <summary>
	/// Set by arrangeblocks to the end of the last warp block; blocks to its left are removed and
	/// the warp block is placed there.
	/// </summary>
	[HideInInspector]public Vector3 DestroyPoint;			//DESTROYER POINT(FOR DESTROYING BLOCKS)
	/// <summary>
	/// Set from elsewhere; the revive coroutines look for the first spawn point to the right of
	/// this x.
	/// </summary>
	[HideInInspector]public float DeathPosition;			//(USED FOR UFO CRASH, TO SAVE CHARACTER COORDINAT)

	/// <summary>
	/// Saved so that release can undo the reparenting to the camera done in arrangeblocks.
	/// </summary>
	private Transform _defaultparent;
	/// <summary>
	/// ID of the block the player is on; spawnMap advances it, and arrangeblocks and the revive
	/// coroutines reset it.
	/// </summary>
	private int _currentblock;						//CURRENT BLOCK ID
	/// <summary>
	/// True while a destroyblock run is active, so Update does not start a second one over the same
	/// queue.
	/// </summary>
	private bool _destroyflag;
	/// <summary>
	/// Processed front first; an entry stays until its block is destroyed or found to be missing.
	/// </summary>
	private List<int> _destroyqueue;				//QUEUE (ID) OF BLOCKS WHICH WILL BE DESTROYED

	void Awake()
	{
		// Time.timeScale goes back to 1 so that physics and the WaitForSeconds delays below run
		// even if an earlier scene left the game paused.
		GameManager.PauseFlag=false;
		MapBlocks=new List<MapBlockManager>();
		EndPoint=Vector2.zero;
		DestroyPoint=Vector3.zero;
		DeathPosition=0;
		Time.timeScale=1;

		_currentblock=0;
		_defaultparent = transform.parent;

		_destroyqueue=new List<int>();
		_destroyflag=false;

		// loadLevel needs MapBlocks and the queue created above, and it starts the spawn
		// coroutines, so it must run last.
		loadLevel();
		GameManager.MapManager=this;
	}

	void Update()
	{
		// StartCoroutine runs destroyblock up to its first yield at once, and its first statement
		// sets _destroyflag, so later frames cannot start another run before this one ends.
		if (_destroyqueue.Count > 0 && !_destroyflag) {
			StartCoroutine ("destroyblock");
		}
	}


	//INITIAL MAP SPAWN
	//----------------------------------------
	private void loadLevel()
	{
		// Makes a new list, so running this again drops references to earlier blocks without
		// destroying them.
		MapBlocks = new List<MapBlockManager>();
		MapBlocks.Add((MapBlockManager)Instantiate(BlockStart, new Vector3(0f, 0f, 0f), Quaternion.identity));
		MapBlocks[MapBlocks.Count - 1].transform.parent = transform;
		// IDs match list positions here, which lets spawnMap and destroyblock find blocks by ID.
		MapBlocks[MapBlocks.Count - 1].ID = 0;

		//SPAWN TUTORIAL MAP
		if (PlayerData.TutorialFlag && GetComponent<TutorialManager>() != null) 
		{
			// Attached at the start block's EndPoint, so the tutorial always comes directly after
			// the start block.
			MapBlocks.Add((MapBlockManager)Instantiate(GetComponent<TutorialManager>().TutorialBlockTemplate, MapBlocks[0].EndPoint.position, Quaternion.identity));
			MapBlocks[MapBlocks.Count - 1].transform.parent = transform;
			MapBlocks[MapBlocks.Count - 1].ID = MapBlocks.Count - 1;
		}

		//SPAWN DEBUG MAP
		if (DebugMode) 
		{
			// Uses i as the ID, so with a tutorial block at index 1 the first debug block is also
			// given ID 1.
			for (int i = 1; i <= DebugC; i++) 
			{
				// Each block begins where the previous one ends: block n+1 is placed at the
				// EndPoint of block n.
				EndPoint = MapBlocks[MapBlocks.Count - 1].EndPoint.position;
				MapBlocks.Add((MapBlockManager)Instantiate(BlockTemplate[DebugID], EndPoint, Quaternion.identity));
				MapBlocks[MapBlocks.Count - 1].transform.parent = transform;
				MapBlocks[MapBlocks.Count - 1].ID = i;
			}
		} 
		else 
		{
			//SPAWN RANDOM MAP
			initLevel();
		}

		//SPAWN LAST MAP
		MapBlocks.Add((MapBlockManager)Instantiate(BlockFinish, MapBlocks[MapBlocks.Count - 1].EndPoint.position, Quaternion.identity));
		MapBlocks[MapBlocks.Count - 1].transform.parent = transform;
		MapBlocks[MapBlocks.Count - 1].ID = MapBlocks.Count-1;

		//LOAD ALL BLOCK COMPONENT
		//SUCH AS STATIC, OBSTACLES, POWERUPS, PROPS, etc.
		for (int i = 1; i < MaxBlock; i++) 
		{
			// Loads components for list positions 1 to MaxBlock-1; the start block at 0 is
			// skipped, so with MaxBlock = 3 only blocks 1 and 2 are loaded.
			MapBlocks[i].StartCoroutine ("spawnComponents");
		}

		GameManager.MapManager = this;

		//SPAWN CHARACTER
		//----------------------------------------
		//DURING SURGE
		if (StatePlayer.Distance > 0) 
		{
			StartCoroutine ("spawncharacter2");
		} 
		//NORMAL SPAWN
		else 
		{
			// Must run before the Prev values are copied below, because the DiffCharacter and
			// DiffMuncher checks compare the current choice with the previous run's.
			checkChallenges();
			StatePlayer.PrevLevel=StatePlayer.SelectedLevel;
			StatePlayer.PrevCharacter=StatePlayer.SelectedCharacter;
			StatePlayer.PrevMuncher=StatePlayer.SelectedMuncher;
			StartCoroutine ("spawncharacter1");
		}
		//----------------------------------------
	}

	//NORMAL CHARACTER SPAWN WITH BEAM AND COUNTDOWN
	private IEnumerator spawncharacter1()
	{
		// GameCamera is set by another object, so this waits frame by frame until it exists.
		while (GameManager.GameCamera == null) {
			yield return new WaitForEndOfFrame ();
		}
		GameManager.GameCamera.Speed = 0;
		Vector3 campos = MapBlocks[0].CharacterSpawn.position;
		// Puts the camera where it would sit while following the spawn point: Offset is scaled by
		// DefaultOrthoValue, and z = -30 keeps it in front of the scene.
		campos.x += GameManager.GameCamera.Offset.x*GameManager.GameCamera.DefaultOrthoValue;
		campos.y += GameManager.GameCamera.Offset.y*GameManager.GameCamera.DefaultOrthoValue;
		campos.z = -30;
		GameManager.GameCamera.transform.position = campos;
		GameManager.GameCamera.camera.cullingMask = 8193;
		GameObject chara = (GameObject)Resources.Load ("Player", typeof(GameObject));
		Vector3 pos = MapBlocks[0].CharacterSpawn.position;
		// The player starts 3 units above the spawn point, and the beam is later placed at the
		// spawn height itself.
		pos.y += 3f;
		pos.z = -3;

		GameManager.Player=((GameObject)Instantiate(chara, pos, Quaternion.identity)).transform;
		// Waits for the sprite animation to load before StartPoint is set and the countdown
		// starts.
		while (!GameManager.Player.GetComponent<RunnerController>().AnimationSprite.IsReady) {
			yield return new WaitForEndOfFrame();
		}
		
		GameManager.Player.GetComponent<RunnerController>().StartPoint=pos.x;
		// startCountDown runs in parallel: it starts the run 3.5 s from now, while this coroutine
		// plays the beam at 0.8 s, starts camera follow at 1.6 s and removes the beam at 4.1 s.
		StartCoroutine("startCountDown");
		yield return new WaitForSeconds(0.8f);

		pos.y-=3f;
		Transform beam = (Transform)Instantiate (BeamTemplate, pos, Quaternion.identity);
		beam.GetComponent<Animator>().Play("down");
		
		yield return new WaitForSeconds(0.8f);
		GameManager.GameCamera.initFollow(GameManager.Player);
		GameManager.GameCamera.camera.cullingMask = 9217;
		yield return new WaitForSeconds(2.5f);

		Destroy (beam.gameObject);

		//SPAWNING MAP PROP
		if (PropTemplate.Count > 0) {
			// Begins the self-rescheduling prop loop only after the entry sequence has finished.
			spawnMapProp();
		}


	}
	
	//SPAWNER WHEN CHARACTER CRASHED BY UFO
	private IEnumerator spawncharacter2()
	{
		while (GameManager.GameCamera == null) {
			yield return new WaitForEndOfFrame ();
		}
		// Zooms in for the portal entry; zoomToDefault below restores the zoom once the run
		// resumes.
		GameManager.GameCamera.zoom(6.5f, 0.1f);
		GameManager.GameCamera.Speed = 0;
		Vector3 campos = MapBlocks[0].CharacterSpawn.position;
		campos.x += GameManager.GameCamera.Offset.x*GameManager.GameCamera.DefaultOrthoValue;
		campos.y += GameManager.GameCamera.Offset.y*GameManager.GameCamera.DefaultOrthoValue;
		campos.z = -30;
		GameManager.GameCamera.transform.position = campos;
		GameManager.GameCamera.camera.cullingMask = 8193;
		GameObject chara = (GameObject)Resources.Load ("Player", typeof(GameObject));
		Vector3 pos = MapBlocks[0].CharacterSpawn.position;
		pos.y += 2f;
		pos.z = -3;
		GameManager.Player=((GameObject)Instantiate(chara, pos, Quaternion.identity)).transform;
		// Kinematic so that gravity does not move the player before the portal opens; the position
		// is set again after the change.
		GameManager.Player.rigidbody2D.isKinematic=true;
		GameManager.Player.position=pos;
		while (!GameManager.Player.GetComponent<RunnerController>().AnimationSprite.IsReady) {
			yield return new WaitForEndOfFrame();
		}
		
		GameManager.Player.GetComponent<RunnerController>().StartPoint=pos.x;

		pos.y+=1;
		Transform portal = (Transform)Instantiate(PortalTemplate, pos, Quaternion.identity);
		yield return new WaitForSeconds(2f);
		GameManager.GameCamera.initFollow(GameManager.Player);
		if(PlayerData.EnableSFX){
			portal.GetComponent<AudioSource>().Play();
		}
		portal.GetComponent<Animator>().Play("blow");
		yield return new WaitForSeconds(0.3f);
		GameManager.GameCamera.camera.cullingMask = 9217;
		GameManager.GameCamera.Speed = GameManager.GameCamera.DefaultSpeed;
		// Physics goes back on only after the camera has its default speed, and then run() and a
		// 500-unit push send the player on immediately, with no countdown.
		GameManager.Player.rigidbody2D.isKinematic=false;
		GameManager.Player.GetComponent<RunnerController>().run();
		GameManager.Player.rigidbody2D.AddForce(new Vector2(500f, 0f));
		// In a tutorial run the flag is cleared and saved so the tutorial is not shown again;
		// otherwise the HUD is shown. startCountDown uses the same branch.
		if(PlayerData.TutorialFlag && GetComponent<TutorialManager>()!=null)
		{
			PlayerData.TutorialFlag=false;
			XMLManager.writeData();
		}else{
			GameManager.UICamera.UIFrame.WarpDoc.show();
			GameManager.UICamera.UIFrame.Score.show();
			GameManager.UICamera.UIFrame.EnergyBar.show();
			GameManager.UICamera.UIFrame.PauseButton.show();
		}
		GameManager.GameCamera.zoomToDefault(1f);
		yield return new WaitForSeconds(2.5f);
		Destroy(portal.gameObject);
		
		//SPAWNING MAP PROP
		if (PropTemplate.Count > 0) {
			spawnMapProp();
		}

	}

	private IEnumerator startCountDown()
	{
		GameManager.UICamera.UIFrame.CountDown.gameObject.SetActive(true);
		GameManager.UICamera.UIFrame.CountDown.playAnimation();
		


		// Matches the countdown animation; the loop after it covers a revive that starts the
		// countdown before the player exists.
		yield return new WaitForSeconds(3.5f);
		while (GameManager.Player == null) {
			yield return new WaitForEndOfFrame();
		}
		GameManager.GameCamera.Speed = GameManager.GameCamera.DefaultSpeed;
		GameManager.Player.GetComponent<RunnerController>().run();
		
		if(PlayerData.TutorialFlag && GetComponent<TutorialManager>()!=null){
			PlayerData.TutorialFlag=false;
			XMLManager.writeData();
		}else{
			GameManager.UICamera.UIFrame.WarpDoc.show();
			GameManager.UICamera.UIFrame.Score.show();
			GameManager.UICamera.UIFrame.EnergyBar.show();
			GameManager.UICamera.UIFrame.PauseButton.show();
		}
	}
	//----------------------------------------

	//RANDOM MAP SPAWNER
	//----------------------------------------
	private void initLevel()
	{

		List<List<int>> temp;


		// Three lists of indexes into BlockTemplate, in order easy, medium and hard, so loadBlocks
		// can use catID as the list index.
		temp=new List<List<int>>();
		//RANDOM EASY
		temp.Add(new List<int>());
		//RANDOM MEDIUM
		temp.Add(new List<int>());
		//RANDOM HARD
		temp.Add(new List<int>());

		// Templates with any other Difficulty value are never picked.
		for (int i = 0; i < BlockTemplate.Count; i++) {
			if(BlockTemplate[i].Difficulty==DifficultyType.Easy)
			{
				temp[0].Add(i);
			}
			else
			if(BlockTemplate[i].Difficulty==DifficultyType.Medium)
			{
				temp[1].Add(i);
			}
			else
			if(BlockTemplate[i].Difficulty==DifficultyType.Hard)
			{
				temp[2].Add(i);
			}

		}

		//RANDOMIZE MAP BLOCKS ID BASE ON CATEGORIES
		loadBlocks(temp, DifficultyType.Easy, EasyCheckpoint);
		loadBlocks(temp, DifficultyType.Medium, EasyCheckpoint+MedCheckpoint);
		loadBlocks(temp, DifficultyType.Hard, EasyCheckpoint+MedCheckpoint+HardCheckpoint);
	}

	/// <summary>
	/// Adds random blocks until the newest EndPoint reaches checkPoint, so the last block can go
	/// past the limit by up to one block's width.
	/// </summary>
	private void loadBlocks(List<List<int>> ids, DifficultyType type, float checkPoint)
	{
		int currentrand=-1;
		// Starts from the end of the newest block, which is the tutorial or start block in the
		// first call.
		EndPoint=MapBlocks[MapBlocks.Count-1].EndPoint.position;
		while (EndPoint.x < checkPoint) 
		{
			bool flag=true;
			int catID=0;
			if(type==DifficultyType.Easy)
			{
				catID=0;
			}
			else
			if(type==DifficultyType.Medium)
			{
				// The int overload of Random.Range excludes the maximum: medium picks from easy or
				// medium (0 or 1), and hard picks from all three.
				catID=Random.Range(0, 2);
			}
			else
			if(type==DifficultyType.Hard)
			{
				catID=Random.Range(0, 3);
			}
			int rand = ids[catID][Random.Range(0, ids[catID].Count)];				
			if(currentrand==rand)
			{
				// A repeat of the last template is dropped when flag2 is 0 or 1, so it is kept 3
				// times in 5 and the loop draws again.
				int flag2=Random.Range(0, 5);
				if(flag2<=1){
					flag=false;
				}
			}

			if(flag){
				MapBlocks.Add((MapBlockManager)Instantiate(BlockTemplate[rand], EndPoint, Quaternion.identity));
				MapBlocks[MapBlocks.Count - 1].transform.parent = transform;
				// Adds the list index to the instance name to make blocks easy to tell apart.
				MapBlocks[MapBlocks.Count - 1].name=string.Empty
													+(MapBlocks.Count-1)+" : "+ MapBlocks[MapBlocks.Count - 1].name;
				MapBlocks[MapBlocks.Count - 1].ID = MapBlocks.Count-1;
				EndPoint = MapBlocks[MapBlocks.Count - 1].EndPoint.position;
				currentrand=rand;
			}


		}
	}

	//----------------------------------------

	//RESTORE THE ORIGINAL PARENT OF THIS MANAGER
	public void release()
	{
		transform.parent = _defaultparent;
	}


	//SPAWN MAP BLOCK (COMPONENT...OBSTACLE, POWERUP, PROP, STATIC)
	public void spawnMap(int currentID)
	{

		// Loads the block MaxBlock/2+1 ahead, limited to the last ID: with MaxBlock = 3 and
		// _currentblock = 4 the block with ID 6 is loaded, if it exists.
		int maxid = Mathf.Min(_currentblock + MaxBlock/2+1, MapBlocks[MapBlocks.Count-1].ID);
		for (int i = 0; i < MapBlocks.Count; i++) 
		{
			if(MapBlocks[i].ID==maxid)
			{
				MapBlocks[i].StartCoroutine("spawnComponents");
				break;
			}
		}

		// Queues the block behind the window: with MaxBlock = 3 and _currentblock = 4, id is 4 - 1
		// = 3; with MaxBlock = 4 it is 4 - 2 + 1 = 3 as well, because of the even case below.
		int id = _currentblock - MaxBlock/2;
		if (MaxBlock % 2 == 0) 
		{
			id++;
		}
		// Nothing is queued while the oldest remaining block is already past id, or while no more
		// than MaxBlock blocks remain.
		if (MapBlocks[0].ID <= id && MapBlocks.Count > MaxBlock) 
		{
			maxid = Mathf.Min(id,MapBlocks[MapBlocks.Count-1].ID);
			_destroyqueue.Add(maxid);
		}


		// A negative currentID moves one block forward; otherwise the caller's block is used and
		// the next one becomes current.
		if (currentID < 0) {
			_currentblock++;
		}
		else
		{
			_currentblock=currentID+1;
		}
	}

	//(COROUTINE) SINGLETON FUNCTION FOR DESTROYING PRELOADED MAPS 
	//(FOREACH COLLISION WITH BLOCK DESTROYER)
	private IEnumerator destroyblock()
	{
		_destroyflag=true;
		MapBlockManager temp_block=null;
		for (int i = 0; i < MapBlocks.Count; i++) 
		{
			// Finds the block for the front queue entry by ID, because list positions move as
			// blocks are removed.
			if(MapBlocks[i].ID==_destroyqueue[0])
			{
				temp_block=MapBlocks[i];
				break;
			}

		}
		if (temp_block != null) 
		{
			// The block is removed only once the player is past the end of the oldest block; until
			// then the entry stays and Update tries again next frame.
			if(GameManager.Player.transform.position.x>MapBlocks[0].EndPoint.position.x){
				MapBlocks.Remove(temp_block);
				// Destroys the block's children one per frame, so the work is spread out instead
				// of happening in one frame.
				for (int i = 0; i < temp_block.transform.childCount; i++) {

					Destroy(temp_block.transform.GetChild(i).gameObject);
					yield return new WaitForEndOfFrame();
				}
				Destroy(temp_block.gameObject);
				// The queue entry is dropped only after its block is gone.
				_destroyqueue.RemoveAt(0);
			}
		}
		else
		{
			// An ID whose block is gone (a warp removed it) is dropped, so it does not hold back
			// every later entry.
			_destroyqueue.RemoveAt(0);
		}

		// Cleared on every path so that Update can start the next run.
		_destroyflag=false;

	}

	//(COROUTINE) SINGLETON FUNCTION FOR DESTROYING PASSED MAPS 
	//(TRIGGERED BY WARP TAKE OFF)
	private IEnumerator arrangeblocks()
	{
		int lastblockid=-1;
		// While parented to the camera, the manager carries every block with it, until release
		// puts back the original parent.
		transform.parent = GameManager.GameCamera.transform;
		DestroyPoint=GameManager.WarpManager.WarpBlocks[GameManager.WarpManager.WarpBlocks.Count-1].EndPoint.position;
		List<MapBlockManager> tempBlocks=new List<MapBlockManager>();
		for (int i = 0; i < MapBlocks.Count; i++) 
		{
			// Blocks are in ascending x order, so a block left of DestroyPoint is always at the
			// front; taking index 0 and stepping i back scans the shifted list again at the same
			// place.
			if(MapBlocks[i].transform.position.x<DestroyPoint.x){
				MapBlockManager temp=MapBlocks[0];
				MapBlocks.Remove(temp);
				for (int j = 0; j < temp.transform.childCount; j++) {
					Destroy(temp.transform.GetChild(j).gameObject);
					yield return new WaitForEndOfFrame();
				}
				// Remembered so that, if no blocks remain, the new warp and finish blocks continue
				// the ID sequence.
				lastblockid=temp.ID;
				Destroy(temp.gameObject);
				
				i--;
			}else{
				tempBlocks.Add(MapBlocks[i]);
			}
		}


		DestroyPoint=GameManager.WarpManager.WarpBlocks[GameManager.WarpManager.WarpBlocks.Count-1].EndPoint.position;
		DestroyPoint.z=0;
		MapBlocks=new List<MapBlockManager>();
		if (tempBlocks.Count > 0) {
			// The warp block takes the height of the first block kept and that block's ID; each
			// kept block is then moved to the end of the one before it and its ID goes up by one.
			DestroyPoint.y=tempBlocks[0].transform.position.y;
			MapBlocks.Add((MapBlockManager)Instantiate(BlockWarp, DestroyPoint, Quaternion.identity));
			MapBlocks[MapBlocks.Count - 1].transform.parent = transform;
			MapBlocks[MapBlocks.Count - 1].ID = tempBlocks[0].ID;
			for (int i = 0; i < tempBlocks.Count; i++) {
				EndPoint = MapBlocks[MapBlocks.Count - 1].EndPoint.position;
				tempBlocks[i].transform.position = EndPoint;
				tempBlocks[i].ID = tempBlocks[i].ID + 1;
				MapBlocks.Add(tempBlocks[i]);

				if (i < MaxBlock) {
					// Uses the new list, so this loads the warp block and the kept blocks before
					// list position MaxBlock.
					MapBlocks [i].StartCoroutine ("spawnComponents");
				}
			}
		} else {
			MapBlocks.Add((MapBlockManager)Instantiate(BlockWarp, DestroyPoint, Quaternion.identity));
			MapBlocks[MapBlocks.Count - 1].transform.parent = transform;
			MapBlocks[MapBlocks.Count - 1].ID = lastblockid ;
			MapBlocks.Add((MapBlockManager)Instantiate(BlockFinish, MapBlocks[MapBlocks.Count - 1].EndPoint.position, Quaternion.identity));
			MapBlocks[MapBlocks.Count - 1].transform.parent = transform;
			MapBlocks[MapBlocks.Count - 1].ID = lastblockid+1 ;
			EndPoint = MapBlocks[MapBlocks.Count - 1].EndPoint.position;
		}


		// The player goes on from the warp block, so it becomes the current block.
		_currentblock=MapBlocks[0].ID;
		
		
	}

	//(COROUTINE) SINGLETON FUNCTION FOR CHARACTER REVIVAL AFTER FORCEFIELD GET AND SPEND
	private IEnumerator reviveplayer()
	{
		Transform spawnpoint=null;
		int spawnid=-1;
		// Picks the first block ahead of _currentblock whose spawn point is to the right of the
		// death x.
		for (int i = 0; i < MapBlocks.Count; i++) 
		{
			if(MapBlocks[i].CharacterSpawn!=null){
				if(MapBlocks[i].CharacterSpawn.position.x>DeathPosition && 
				   MapBlocks[i].ID>_currentblock)
				{
					spawnid=MapBlocks[i].ID;
					spawnpoint=MapBlocks[i].CharacterSpawn;
					break;
				}
			}
		}

		// If nothing qualifies, the last block's spawn point is used.
		if (spawnpoint == null || spawnid<MapBlocks[0].ID) {
			spawnid=MapBlocks[MapBlocks.Count-1].ID;
			spawnpoint=MapBlocks[MapBlocks.Count-1].CharacterSpawn;
		}

		// Loads every block up to MaxBlock/2 past the spawn block, waiting for each
		// spawnComponents to finish; the loop stops at the first higher ID because the list is in
		// ID order.
		int renderedid=System.Math.Min (spawnid + MaxBlock/2, MapBlocks[MapBlocks.Count-1].ID);
		for (int i = 0; i < MapBlocks.Count; i++) 
		{
			if(MapBlocks[i].ID<=renderedid){
				if(!MapBlocks[i].SpawnFlag){
					yield return MapBlocks[i].StartCoroutine("spawnComponents");
				}
			}else{
				break;
			}
		}


		GameManager.GameCamera.initFollow(null);
		GameManager.GameCamera.Speed = 0;
		Vector3 campos = spawnpoint.position;
		Vector3 tempos=Vector3.zero;
		campos.x += GameManager.GameCamera.Offset.x*GameManager.GameCamera.DefaultOrthoValue;
		campos.y += GameManager.GameCamera.Offset.y*GameManager.GameCamera.DefaultOrthoValue;
		campos.z = -30;


		// Each frame the camera moves 5·deltaTime of the way to the target: at 60 fps that is
		// about 8% of the gap, until it is within 0.1 units.
		while(Vector3.Distance(GameManager.GameCamera.transform.position, campos) > 0.1f){
			tempos=GameManager.GameCamera.transform.position;
			tempos = Vector3.Lerp(tempos, campos, 5f*Time.deltaTime);
			GameManager.GameCamera.transform.position = tempos;
			yield return new WaitForEndOfFrame();
		}

		GameManager.Player.rigidbody2D.isKinematic=true;


		for (int i = 0; i < MapBlocks.Count; i++) {
			// Keeps the block just before the spawn block and removes all older ones; i-- checks
			// again the entry that moved into the freed place.
			if(MapBlocks[i].ID<spawnid-1)
			{
			MapBlockManager temp=MapBlocks[i];
			MapBlocks.Remove(temp);
			for (int j = 0; j < temp.transform.childCount; j++) {
				Destroy(temp.transform.GetChild(j).gameObject);
				yield return new WaitForEndOfFrame();
			}
			Destroy(temp.gameObject);
			i--;
			}
		}
		_currentblock=spawnid;		//SET THE SPAWNED CURRENT BLOCK ID TO THE CHARACTER SPAWN BLOCK

		GameManager.Player.rigidbody2D.isKinematic=false;
		GameManager.GameCamera.camera.cullingMask = 8193;

		tempos=spawnpoint.position;
		tempos.y += 3f;
		tempos.z = -3;
		// Untagged while the player is beamed in, and "Player" again once the beam has landed.
		GameManager.Player.gameObject.tag="Untagged";
		GameManager.Player.position=tempos;
		GameManager.Player.GetComponent<CharacterManager>().reviveCharacter();
		GameManager.Player.GetComponent<RunnerController>().StartPoint=tempos.x;
		StartCoroutine("startCountDown");
		yield return new WaitForSeconds(0.8f);
		
		tempos.y-=3f;
		Transform beam = (Transform)Instantiate (BeamTemplate, tempos, Quaternion.identity);
		beam.GetComponent<Animator>().Play("down");
		yield return new WaitForSeconds(0.8f);
		GameManager.Player.gameObject.tag="Player";
		GameManager.GameCamera.initFollow(GameManager.Player);
		GameManager.GameCamera.camera.cullingMask = 9217;
		yield return new WaitForSeconds(2.5f);
		
		Destroy (beam.gameObject);
	}

	//(COROUTINE) SINGLETON FUNCTION FOR CHARACTER REVIVAL AFTER SUPERCHARGER TAKE OFF
	private IEnumerator superchargerevive()
	{
		Transform spawnpoint=null;
		int spawnid=-1;
		for (int i = 0; i < MapBlocks.Count; i++) 
		{
			if(MapBlocks[i].CharacterSpawn!=null){
				if(MapBlocks[i].CharacterSpawn.position.x>DeathPosition && 
				   MapBlocks[i].ID>_currentblock)
				{
					spawnid=MapBlocks[i].ID;
					spawnpoint=MapBlocks[i].CharacterSpawn;
					break;
				}
			}
		}
		
		if (spawnpoint == null || spawnid<MapBlocks[0].ID) {
			spawnid=MapBlocks[MapBlocks.Count-1].ID;
			spawnpoint=MapBlocks[MapBlocks.Count-1].CharacterSpawn;
		}
		
		// Same choice of spawn block and loading of blocks ahead as in reviveplayer.
		int renderedid=System.Math.Min (spawnid + MaxBlock/2, MapBlocks[MapBlocks.Count-1].ID);
		for (int i = 0; i < MapBlocks.Count; i++) 
		{
			if(MapBlocks[i].ID<=renderedid){
				if(!MapBlocks[i].SpawnFlag){
					yield return MapBlocks[i].StartCoroutine("spawnComponents");
				}
			}else{
				break;
			}
		}
		
		
		GameManager.GameCamera.initFollow(null);
		GameManager.GameCamera.Speed = 0;
		Vector3 campos = spawnpoint.position;
		Vector3 tempos=Vector3.zero;
		campos.x += GameManager.GameCamera.Offset.x*GameManager.GameCamera.DefaultOrthoValue;
		campos.y += GameManager.GameCamera.Offset.y*GameManager.GameCamera.DefaultOrthoValue;
		campos.z = -30;

		while(Vector3.Distance(GameManager.GameCamera.transform.position, campos) > 0.1f){
			tempos=GameManager.GameCamera.transform.position;
			tempos = Vector3.Lerp(tempos, campos, 5f*Time.deltaTime);
			GameManager.GameCamera.transform.position = tempos;
			yield return new WaitForEndOfFrame();
		}

		GameManager.Player.rigidbody2D.isKinematic=true;
		for (int i = 0; i < MapBlocks.Count; i++) {
			if(MapBlocks[i].ID<spawnid-1)
			{
				MapBlockManager temp=MapBlocks[i];
				MapBlocks.Remove(temp);
				for (int j = 0; j < temp.transform.childCount; j++) {
					Destroy(temp.transform.GetChild(j).gameObject);
					yield return new WaitForEndOfFrame();
				}
				Destroy(temp.gameObject);
				i--;
			}
		}
		_currentblock=spawnid;
		GameManager.GameCamera.camera.cullingMask = 8193;
		
		tempos=spawnpoint.position;
		tempos.y += 3f;
		tempos.z = -3;
		// The player starts 6 units to the left and slides back to the spawn x, with
		// StatePlayer.Enable off and the trail shown.
		tempos.x -=6;
		GameManager.Player.gameObject.tag="Untagged";
		GameManager.Player.position=tempos;
		GameManager.Player.GetComponent<CharacterManager>().reviveCharacter();
		GameManager.Player.GetComponent<RunnerController>().StartPoint=tempos.x;
		StatePlayer.Enable=false;
		GameManager.Player.GetComponent<RunnerController>().Trail.setEnable(true);


		GameManager.Player.gameObject.tag="Player";
		GameManager.GameCamera.camera.cullingMask = 9217;
		GameManager.Player.GetComponent<RunnerController>().AnimationSprite.playAnimation("fall");
		tempos.x+=6;
		float dis;
		// Speed is fixed at 5·dis per second, so the 6-unit slide takes about 0.2 s; Mathf.Min
		// makes it stop exactly on the target.
		dis = tempos.x-GameManager.Player.position.x;
		while(GameManager.Player.position.x<tempos.x){
			Vector3 pos=GameManager.Player.position;
			pos.x=Mathf.Min(GameManager.Player.position.x+dis*Time.deltaTime*5f, tempos.x);
			GameManager.Player.position=pos;
			yield return new WaitForFixedUpdate();
		}
		GameManager.Player.GetComponent<RunnerController>().Trail.setEnable(false);
		StatePlayer.Enable=true;
		GameManager.GameCamera.Speed = GameManager.GameCamera.DefaultSpeed;
		GameManager.Player.rigidbody2D.isKinematic=false;
		// Three seconds of invulnerability after the slide, then the usual run start and 500-unit
		// push.
		GameManager.Player.GetComponent<CharacterManager>().setInvulnerable(3f);
		GameManager.Player.GetComponent<RunnerController>().run();
		GameManager.Player.rigidbody2D.AddForce(new Vector2(500f, 0f));
		yield return new WaitForSeconds(0.2f);
		GameManager.GameCamera.initFollow(GameManager.Player);
		GameManager.UICamera.UIFrame.WarpDoc.show();
		GameManager.UICamera.UIFrame.Score.show();
		GameManager.UICamera.UIFrame.EnergyBar.show();
		GameManager.UICamera.UIFrame.PauseButton.show();
	}

	//SPAWN MAP PROPS EVERY 8 - 9 SECOND
	private void spawnMapProp()
	{
		if(GameManager.GameCamera!=null){
			int i=Random.Range(0, PropTemplate.Count);
			Instantiate(PropTemplate[i]);
			// The int overload excludes the maximum, so the next prop comes after 8 or 9 seconds.
			float dur=Random.Range(8, 10);
			// Calls itself again by name, so the loop goes on until GameCamera is null when it
			// runs.
			Invoke("spawnMapProp", dur);
		}
	}

	//CHECKING DAILY CHALLENGE WHICH WILL BE INCREMENTED DEPEND ON THE PLAYER PERFORMANCE
	private void checkChallenges()
	{
		// Runs only while the daily challenge is uncompleted; each check below acts only on its
		// own ChallengeType.
		if(PlayerData.DailyChallenge.Status==DailyChallengeStatus.Uncompleted)
		{
			checkDiffCharaChallenge();
			checkDiffMuncherChallenge();
			checkCharaChallenge();
			checkMuncherChallenge();
			checkLevelChallenge();
			checkRunChallenge();
		}
	}
	private void checkDiffCharaChallenge()
	{
		// Counts only when the character differs from the one in the previous run.
		if(PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.DiffCharacter ){
			if(StatePlayer.SelectedCharacter!=StatePlayer.PrevCharacter)
			{
				PlayerData.DailyChallenge.addValue(1);
			}
		}
	}
	private void checkDiffMuncherChallenge()
	{
		if(PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.DiffMuncher ){
			if(StatePlayer.SelectedMuncher!=StatePlayer.PrevMuncher)
			{
				PlayerData.DailyChallenge.addValue(1);
			}
		}
	}
	private void checkCharaChallenge()
	{
		if(PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.CharacterID ){
			// Modifier holds the required ID; the muncher and level checks below compare with it
			// the same way.
			if(StatePlayer.SelectedCharacter==PlayerData.DailyChallenge.Modifier)
			{
				PlayerData.DailyChallenge.addValue(1);
			}
		}
	}
	private void checkMuncherChallenge()
	{
		if(PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.MuncherID ){
			if(StatePlayer.SelectedMuncher==PlayerData.DailyChallenge.Modifier)
			{
				PlayerData.DailyChallenge.addValue(1);
			}
		}
	}
	private void checkLevelChallenge()
	{
		if(PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.MapLevel ){
			if(StatePlayer.SelectedLevel==PlayerData.DailyChallenge.Modifier)
			{
				PlayerData.DailyChallenge.addValue(1);
			}
		}
	}
	private void checkRunChallenge()
	{
		if(PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.Run ){
			// Counts every normal start, with no other condition.
			PlayerData.DailyChallenge.addValue(1);
		}
	}

}
