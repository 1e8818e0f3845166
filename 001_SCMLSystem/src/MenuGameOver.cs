/*
 * Game-over screen that adds this run's distance and coins from StatePlayer to the saved totals in
 * PlayerData. show() fixes the target totals and level caps, activates the object and starts
 * startcount. startcount animates distance, levelling up at each cap, then coins plus any
 * BiogelBooster bonus. It then checks daily challenges, saves with XMLManager, sets Finished and
 * pops the buttons. skip() stops that sequence and writes the same end state at once; restart()
 * and mainMenu() check challenges, save and load another scene.
 */
using UnityEngine;
using System.Collections;

public class MenuGameOver : MonoBehaviour
{
	/// <summary>
	/// Its x scale shows progress from _prevdistance to _nextdistance as a 0 to 1 fraction, set by
	/// updateBar.
	/// </summary>
	public Transform DistanceBar;
	public Transform PlayerSpot;
	public Transform PlayerCam;

	public TextMesh LvText;
	public TextMesh DistanceText;
	public TextMesh BiogelText;
	public TextMesh DistanceRecordText;
	public TextMesh LoadingText;
	
	public AudioSource SFXAwake;
	public AudioSource SFXLevelUp;
	public AudioSource SFXNewRecord;
	public AudioSource SFXCount;
	
	/// <summary>
	/// Set true only after the counts, challenge checks and save are done, by either startcount or
	/// skip; TouchPanelG stops calling skip once it is set.
	/// </summary>
	[HideInInspector]
	public bool Finished;
	
	[HideInInspector]
	public bool PostFlag;
	
	private Animator _animator;

	/// <summary>
	/// Saved distances at which the current level and the next level start, taken from getLevelCap;
	/// both move up on each level-up.
	/// </summary>
	private float _prevdistance;
	private float _nextdistance;
	/// <summary>
	/// Target saved distance for this screen: the saved distance before the run plus the run's
	/// distance.
	/// </summary>
	private float _totaldistance;
	
	private int _totalcoin;
	
	/// <summary>
	/// Levels gained on this screen; the total is added to a LevelUp daily challenge and then
	/// zeroed.
	/// </summary>
	private int _deltalv;
	
	private void Awake()
	{
		Finished = false;
		
		PostFlag = false;
		
		// The object starts hidden and show() activates it; the steps after this line still run in
		// this Awake call.
		gameObject.SetActive(false);
		
		_animator = GetComponent<Animator>();
		
		DistanceRecordText.text = "" + (int)PlayerData.DistanceRecord;
		
		initPlayerSpot();
		
		playAwakeSFX();
		
		initNotifPosition();
	}
	
	/// <summary>
	/// Inits the notification window position.
	/// </summary>
	private void initNotifPosition()
	{
		// Moves the notification's parent under PlayerCam and sets its local y to 3, keeping its
		// local x and z.
		GameManager.UICamera.UIFrame.Notification.transform.parent.parent = PlayerCam;
		Vector3 temp = GameManager.UICamera.UIFrame.Notification.transform.parent.localPosition;
		temp.y = 3f;
		GameManager.UICamera.UIFrame.Notification.transform.parent.localPosition = temp;
	}
	
	private void Update()
	{
	}
	
	/// <summary>
	/// Inits the player spot.
	/// </summary>
	private void initPlayerSpot()
	{
		PlayerSpot.gameObject.SetActive(false);
		
		Transform temp = (Transform) Instantiate(
										StatePlayer.getCharacterObject(StatePlayer.SelectedCharacter),
										PlayerSpot.position,
										PlayerSpot.rotation);
		
		SCMLSprite player = temp.GetComponent<SCMLSprite>();
		player.transform.parent = PlayerSpot;
		// Set after parenting, so the 3x scale is relative to PlayerSpot.
		player.transform.localScale = new Vector3(3f, 3f, 1f);
		player.FlipX = true;
		player.playAnimation("idle");
		
		// The particle manager is optional; its ActiveFlag is set only when the character has one.
		if (player.GetComponent<SelectiveParticleManager>() != null)
		{
			player.GetComponent<SelectiveParticleManager>().ActiveFlag = true;
		}
		
		PlayerSpot.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Show this instance.
	/// </summary>
	public void show()
	{
		LvText.text = "" + PlayerData.CurrentLevel;
		
		// Targets are fixed here, before counting changes PlayerData. For example, a saved
		// distance of 1200 and a run of 800 give a _totaldistance of 2000.
		_totalcoin = PlayerData.CoinCount + StatePlayer.Coin;
		_totaldistance = PlayerData.CurrentDistance + StatePlayer.Distance;
		
		_prevdistance = PlayerData.getLevelCap(PlayerData.CurrentLevel);
		_nextdistance = PlayerData.getLevelCap(PlayerData.CurrentLevel + 1);
		
		updateBar();
		
		gameObject.SetActive(true);
		
		// Started after SetActive(true), because Unity does not start coroutines on an inactive
		// object.
		StartCoroutine("startcount");
	}
	
	/// <summary>
	/// Hides this instance.
	/// </summary>
	private IEnumerator hide()
	{
		GameManager.UICamera.playCancelSFX();
		
		_animator.Play("empty", 1);
		_animator.Play("hide");
		yield return new WaitForSeconds(1.0f);
	}
	
	/// <summary>
	/// Starts the count.
	/// </summary>
	private IEnumerator startcount()
	{
		_animator.Play("show");
		yield return new WaitForSeconds(.5f);
		
		// Each stage is awaited, so coins count only after distance finishes, and the save happens
		// after both.
		yield return StartCoroutine("distancecount");
		
		yield return StartCoroutine("coincount");
		
		checkChallenges();
		
		XMLManager.writeData();
		
		Finished = true;
		
		yield return new WaitForSeconds (.3f);
		
		_animator.Play("buttonpop");
	}
	
	/// <summary>
	/// Counts the distance.
	/// </summary>
	private IEnumerator distancecount()
	{
		float inc = 1.0f;
		// The step per tick grows with the run's distance: a run of 1000 gives 3 per tick, about
		// 334 ticks in all.
		inc = 1f + StatePlayer.Distance / 500f;
		
		float dtext = 0.0f;
		
		playCountSFX();
		
		while(PlayerData.CurrentDistance < _totaldistance)
		{
			// Clamped at the next cap as well (below the level cap), so each level threshold is hit
			// exactly and the level-up below fires once per level.
			PlayerData.CurrentDistance = Mathf.Min(PlayerData.CurrentDistance + inc, PlayerData.CurrentLevel < PlayerData.LevelCap ? _nextdistance : _totaldistance, _totaldistance);
			
			// dtext shows only this run's distance. It moves by the full step while the saved
			// distance may be clipped at a cap, so it reaches StatePlayer.Distance by the time the
			// loop ends.
			dtext = Mathf.Min(dtext + inc, StatePlayer.Distance);
			
			updateBar();
			
			DistanceText.text = "" + (int)dtext;
			
			// Example: with _nextdistance at 2000, a distance of 1998 and a step of 3, the clamp
			// gives 2000. This branch then levels up once and loads the following caps for the
			// next tick.
			if (PlayerData.CurrentDistance >= _nextdistance && PlayerData.CurrentLevel < PlayerData.LevelCap)
			{
				_animator.SetTrigger("reset");
				PlayerData.CurrentLevel++;
				LvText.text = "" + PlayerData.CurrentLevel;
				
				_prevdistance = PlayerData.getLevelCap(PlayerData.CurrentLevel);
				_nextdistance = PlayerData.getLevelCap(PlayerData.CurrentLevel + 1);
				
				playLevelUpSFX();
				PlayerData.DNACount++;
				
				_deltalv++;
				
				checkLevelAchievement();
			}
			
			// Gives one tick per 0.01 scaled seconds, but never more than one tick per frame.
			yield return new WaitForSeconds(.01f);	
		}
		
		SFXCount.Stop();
		
		// The record is compared with the run's distance, not the saved total. When it is beaten,
		// the record, its text and the score post (only if FBConnectFlag is set) are updated.
		if (StatePlayer.Distance > PlayerData.DistanceRecord)
		{
			PlayerData.DistanceRecord = StatePlayer.Distance;
			
			_animator.Play("record", 1);
			
			playNewRecordSFX();
			
			if (PlayerData.FBConnectFlag)
			{
				StatePlayer.FBMan.PostScore((int)PlayerData.DistanceRecord);
			}
			
			DistanceRecordText.text = "" + (int)PlayerData.DistanceRecord;
			
			checkDistanceAchievement();
		}
		
		// The green hole record rises to this run's count when beaten; the count achievement is
		// checked either way.
		if (StatePlayer.GreenHoleCount > PlayerData.GreenHoleRecord)
		{
			PlayerData.GreenHoleRecord = StatePlayer.GreenHoleCount;
			
			checkGreenHoleRecordAchievement();
		}
		
		checkGreenHoleCountAchievement();
	}
	
	/// <summary>
	/// Updates the bar.
	/// </summary>
	private void updateBar()
	{
		Vector3 temp = DistanceBar.localScale;
		// Fraction of the current level covered, clamped to 0..1. With caps of 1000 and 2000 and a
		// distance of 1500, the bar's x scale is 0.5.
		temp.x = Mathf.Clamp01((PlayerData.CurrentDistance - _prevdistance) / 
												(_nextdistance - _prevdistance));
		DistanceBar.localScale = temp;
	}
	
	/// <summary>
	/// Counts the coin.
	/// </summary>
	private IEnumerator coincount()
	{
		int inc = 1;
		// Integer step: 600 run coins give 1 + 600 / 250 = 3, since the division truncates.
		inc = 1 + (StatePlayer.Coin / 250);
		
		int ctext = 0;
		
		playCountSFX();
		
		int bonus = 0;
		
		while(PlayerData.CoinCount < _totalcoin)
		{
			PlayerData.CoinCount = Mathf.Min(PlayerData.CoinCount + inc, _totalcoin);
			// ctext shows only this run's coins, capped at StatePlayer.Coin.
			ctext = Mathf.Min(ctext + inc, StatePlayer.Coin);
			
			BiogelText.text = "" + ctext;
			
			checkCoinCountAchievement();
			checkTotalCoinAchievement();
			
			yield return new WaitForSeconds(.01f);
		}
		
		SFXCount.Stop();
		
		// Only the first BiogelBooster skill of the selected character counts; its Modifier is a
		// percentage of this run's coins.
		foreach (Skill s in PlayerData.CharacterDatas[StatePlayer.SelectedCharacter].Skills)
		{
			if (s.SkillType == SkillType.BiogelBooster)
			{
				// The bonus is truncated: a Modifier of 20 on 600 coins gives 120.
				bonus = (int) (s.Modifier * StatePlayer.Coin / 100f);
				
				yield return new WaitForSeconds(.5f);
				// Between the two counts, the text briefly shows the percentage, such as +20%.
				BiogelText.text = "+" + s.Modifier + "%";
				yield return new WaitForSeconds(1f);
				
				playCountSFX();
				
				// The second count continues from _totalcoin up to _totalcoin + bonus with the
				// same step.
				while(PlayerData.CoinCount < _totalcoin + bonus)
				{
					PlayerData.CoinCount = Mathf.Min(PlayerData.CoinCount + inc, _totalcoin + bonus);
					ctext = Mathf.Min(ctext + inc, StatePlayer.Coin + bonus);
					
					BiogelText.text = "" + ctext;
					
					checkCoinCountAchievement();
					checkTotalCoinAchievement();
					
					yield return new WaitForSeconds(.01f);
				}
				
				SFXCount.Stop();
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Skip animations and counts.
	/// </summary>
	public void skip()
	{
		int bonus = 0;
	
		// Stops startcount and whatever stage it is awaiting, so the rest of this method finishes
		// their work from wherever they stopped.
		StopAllCoroutines();
		SFXCount.Stop();

		foreach (Skill s in PlayerData.CharacterDatas[StatePlayer.SelectedCharacter].Skills)
		{
			if (s.SkillType == SkillType.BiogelBooster)
			{
				bonus = (int) (s.Modifier * StatePlayer.Coin / 100f);
				break;
			}
		}
		
		// These are absolute assignments, so any part already counted is not added twice.
		PlayerData.CoinCount = _totalcoin + bonus;
		PlayerData.CurrentDistance = _totaldistance;
	
		bool levelup = false;
	
		// >= as in the count, so a distance landing exactly on a threshold levels up on both paths.
		while (PlayerData.CurrentDistance >= _nextdistance && PlayerData.CurrentLevel < PlayerData.LevelCap)
		{
			levelup = true;
			
			PlayerData.CurrentLevel++;
			PlayerData.DNACount++;
			
			_prevdistance = PlayerData.getLevelCap(PlayerData.CurrentLevel);
			_nextdistance = PlayerData.getLevelCap(PlayerData.CurrentLevel + 1);
			
			_deltalv++;
		}
		
		// The reset trigger, level-up sound and level text happen once, however many levels were
		// gained.
		if (levelup)
		{
			_animator.SetTrigger("reset");
			playLevelUpSFX();
			LvText.text = "" + PlayerData.CurrentLevel;
		}

		// If distancecount already raised the record before the skip, this test is now false, so
		// the record post and sound do not repeat.
		if (StatePlayer.Distance > PlayerData.DistanceRecord)
		{
			PlayerData.DistanceRecord = StatePlayer.Distance;
			
			_animator.Play("record", 1);
			
			playNewRecordSFX();
			
			if (PlayerData.FBConnectFlag)
			{
				StatePlayer.FBMan.PostScore((int)PlayerData.DistanceRecord);
			}
			
			DistanceRecordText.text = "" + (int)PlayerData.DistanceRecord;
		}

		updateBar();
		
		DistanceText.text = "" + (int)StatePlayer.Distance;
		BiogelText.text = "" + (StatePlayer.Coin + bonus);
		
		if (StatePlayer.GreenHoleCount > PlayerData.GreenHoleRecord)
		{
			PlayerData.GreenHoleRecord = StatePlayer.GreenHoleCount;
			
			checkGreenHoleRecordAchievement();
		}
		
		// Every achievement group is checked here, since the skipped counts may have stopped
		// before reaching them.
		checkDistanceAchievement();
		checkLevelAchievement();
		checkCoinCountAchievement();
		checkTotalCoinAchievement();
		checkGreenHoleRecordAchievement();
		checkGreenHoleCountAchievement();
		
		checkChallenges();
		
		XMLManager.writeData();
		
		Finished = true;
		
		Invoke("showButtonPopup",.3f);
	}
	
	/// <summary>
	/// Shows the button popup.
	/// </summary>
	private void showButtonPopup()
	{
		_animator.Play("buttonpop");
	}
	
	/// <summary>
	/// Load Game again.
	/// </summary>
	public void restart()
	{
		// Stops any count still running before the scene change starts.
		StopAllCoroutines();
		
		StartCoroutine("restartmenu");
	}
	
	private IEnumerator restartmenu()
	{
		GameManager.UICamera.Fader.fadeIn(true);
		
		// StatePlayer is reset before the one-second fade wait. setBoostValues runs only on this
		// path, not on the main-menu path.
		StatePlayer.restart();
		
		StatePlayer.setBoostValues();
		
		yield return new WaitForSeconds(1f);
		
		checkChallenges();
		
		XMLManager.writeData();
		
		Application.LoadLevel("level Transition");
	}

	/// <summary>
	/// Go to Main Menu.
	/// </summary>
	public void mainMenu()
	{
		StopAllCoroutines();
		
		StartCoroutine("mainmenu");
	}
	
	private IEnumerator mainmenu()
	{
		GameManager.UICamera.Fader.fadeIn(true);
		
		StatePlayer.restart();
		
		yield return new WaitForSeconds(1f);
		
		// MenuFlag is set on StatePlayer before the Main Menu scene loads.
		StatePlayer.MenuFlag = true;
		
		checkChallenges();
		
		XMLManager.writeData();
		
		Application.LoadLevel("Main Menu");
	}
	
	/// <summary>
	/// Plays the awake SFX.
	/// </summary>
	private void playAwakeSFX()
	{
		// Each SFX helper plays its sound only when PlayerData.EnableSFX is true.
		if (PlayerData.EnableSFX)
		{
			SFXAwake.Play();
		}
	}
	
	/// <summary>
	/// Plays the level up SFX.
	/// </summary>
	private void playLevelUpSFX()
	{
		if (PlayerData.EnableSFX)
		{
			SFXLevelUp.Play();
		}
	}
	
	/// <summary>
	/// Plays the new record SFX.
	/// </summary>
	private void playNewRecordSFX()
	{
		if (PlayerData.EnableSFX)
		{
			SFXNewRecord.Play();
		}
	}
	
	/// <summary>
	/// Plays the count SFX.
	/// </summary>
	private void playCountSFX()
	{
		if (PlayerData.EnableSFX)
		{
			SFXCount.Play();
		}
	}
	
	/// <summary>
	/// Checks the greenhole record achievement.
	/// </summary>
	private void checkGreenHoleRecordAchievement()
	{
		for (int a = 37; a <= 38; a++)
		{
			// Only achievements below New are updated; a popup shows only for those that
			// become New with ShowFlag not set.
			if (PlayerData.Achievements[a].Requirement.check() && PlayerData.Achievements[a].Status < AchievementStatus.New)
			{
				PlayerData.Achievements[a].updateStatus();
				
				if (PlayerData.Achievements[a].Status == AchievementStatus.New && !PlayerData.Achievements[a].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(a);
				}
			}
		}
	}
	
	/// <summary>
	/// Checks the greenhole count achievement.
	/// </summary>
	private void checkGreenHoleCountAchievement()
	{
		// Same rule as the loop above, for achievement 39 only.
		if (PlayerData.Achievements[39].Requirement.check() && PlayerData.Achievements[39].Status < AchievementStatus.New)
		{
			PlayerData.Achievements[39].updateStatus();
			
			if (PlayerData.Achievements[39].Status == AchievementStatus.New && !PlayerData.Achievements[39].ShowFlag)
			{
				GameManager.UICamera.UIFrame.Notification.showNotification(39);
			}
		}
	}
	
	/// <summary>
	/// Checks the distance achievement.
	/// </summary>
	private void checkDistanceAchievement()
	{
		// Same update and popup rule, for achievements 0 to 2.
		for (int a = 0; a <= 2; a++)
		{
			if (PlayerData.Achievements[a].Requirement.check() && PlayerData.Achievements[a].Status < AchievementStatus.New)
			{
				PlayerData.Achievements[a].updateStatus();
				
				if (PlayerData.Achievements[a].Status == AchievementStatus.New && !PlayerData.Achievements[a].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(a);
				}
			}
		}
	}
	
	/// <summary>
	/// Checks the level achievement.
	/// </summary>
	private void checkLevelAchievement()
	{
		// Same rule, for achievements 3 to 6; it is called on each level-up during the count.
		for (int a = 3; a <= 6; a++)
		{
			if (PlayerData.Achievements[a].Requirement.check() && PlayerData.Achievements[a].Status < AchievementStatus.New)
			{
				PlayerData.Achievements[a].updateStatus();
				
				if (PlayerData.Achievements[a].Status == AchievementStatus.New && !PlayerData.Achievements[a].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(a);
				}
			}
		}
	}
	
	/// <summary>
	/// Checks the coin count achievement.
	/// </summary>
	protected void checkCoinCountAchievement()
	{
		// Same rule, for achievements 17 to 19; it runs on every coin tick, so a popup can appear
		// mid-count.
		for (int a = 17; a <= 19; a++)
		{
			if (PlayerData.Achievements[a].Requirement.check() && PlayerData.Achievements[a].Status < AchievementStatus.New)
			{
				PlayerData.Achievements[a].updateStatus();
				
				if (PlayerData.Achievements[a].Status == AchievementStatus.New && !PlayerData.Achievements[a].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(a);
				}
			}
		}
	}
	
	/// <summary>
	/// Checks the total coin achievement.
	/// </summary>
	protected void checkTotalCoinAchievement()
	{
		// Same rule, for achievement 22 only.
		if (PlayerData.Achievements[22].Requirement.check() && PlayerData.Achievements[22].Status < AchievementStatus.New)
		{
			PlayerData.Achievements[22].updateStatus();
			
			if (PlayerData.Achievements[22].Status == AchievementStatus.New && !PlayerData.Achievements[22].ShowFlag)
			{
				GameManager.UICamera.UIFrame.Notification.showNotification(22);
			}
		}
	}
	
	/// <summary>
	/// Checks the challenges.
	/// </summary>
	private void checkChallenges()
	{
		// Runs only while the challenge is Uncompleted. Each check compares the one ChallengeType
		// with a different value, so at most one of them adds progress per call.
		if (PlayerData.DailyChallenge.Status == DailyChallengeStatus.Uncompleted)
		{
			checkDistanceChallenge();
			checkBiogelCollectChallenge();
			checkLevelUpChallenge();
			checkGreenHoleChallenge();
		}
	}
	
	/// <summary>
	/// Checks the distance challenge.
	/// </summary>
	private void checkDistanceChallenge()
	{
		if (PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.Distance)
		{
			PlayerData.DailyChallenge.addValue((int) StatePlayer.Distance);
		}
	}
	
	/// <summary>
	/// Checks the biogel collect challenge.
	/// </summary>
	private void checkBiogelCollectChallenge()
	{
		if (PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.BiogelCollect)
		{
			PlayerData.DailyChallenge.addValue(StatePlayer.Coin);
		}
	}
	
	/// <summary>
	/// Checks the level up challenge.
	/// </summary>
	public void checkLevelUpChallenge()
	{
		if (PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.LevelUp)
		{
			// Levels gained this run, counted by both the count and skip paths; added once, so the
			// restart and main-menu passes add none again.
			PlayerData.DailyChallenge.addValue(_deltalv);
			_deltalv = 0;
		}
	}
	
	/// <summary>
	/// Checks the greenhole challenge.
	/// </summary>
	public void checkGreenHoleChallenge()
	{
		if (PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.Greenhole)
		{
			PlayerData.DailyChallenge.addValue(StatePlayer.GreenHoleCount);
		}
	}
}
