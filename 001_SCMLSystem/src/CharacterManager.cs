/*
 * Drives the runner's life cycle around a RunnerController on the same object: damage and death,
 * death falls, portal exits, revival, and the timed power-ups (shield, muncher, energy
 * supercharge, warp machines, jetpack, splicer). Much of the state lives in the static StatePlayer
 * and PlayerData, and the private flags here only track which coroutines are running. Death paths
 * set StatePlayer.Enable to false, and reviveCharacter restores it. Every power-up start and every
 * death also advances an achievement tier and a matching daily challenge. Coroutines are started
 * by name, so StopCoroutine with the same string can cancel them.
 */
using UnityEngine;
using System.Collections;

public class CharacterManager : MonoBehaviour 
{
	/// <summary>
	/// Prefab cloned by deployShield each time a shield is granted; the clone is parented to this
	/// character and stored in Shield.
	/// </summary>
	public ShieldBehaviour ShieldTemplate;
	
	public MuncherBehaviour Muncher;
	public SplicerBehaviour Splicer;
	/// <summary>
	/// Scaled to StatePlayer.MunchRange in Awake and shown only while the muncher is active.
	/// </summary>
	public Transform MuncherRange;
	
	[HideInInspector] public ShieldBehaviour Shield;
	
	private RunnerController _controller;
	
	/// <summary>
	/// Target energy that increaseEnergy animates StatePlayer.CurrentEnergy toward; decreaseEnergy
	/// sets it to 0 as the drain target.
	/// </summary>
	private float _currentenergy;
	/// <summary>
	/// Seconds an energy gain takes to fill the bar, whatever its size.
	/// </summary>
	private float _drawinterval;
	/// <summary>
	/// Next energy threshold (half, full or double MaxEnergy) that triggers a bar animation;
	/// recomputed by initEnergyCPoint.
	/// </summary>
	private float _energycpoint;
	
	/// <summary>
	/// Set by the first applyDeathFall so repeated calls in the same life do nothing until
	/// reviveCharacter clears it.
	/// </summary>
	private bool _dfallflag;
	private bool _portalflag;
	private PortalBehaviour _portal;
	
	/// <summary>
	/// True while a supercharge (spawnEnergy then decreaseEnergy) is in progress, so a second one
	/// is not started.
	/// </summary>
	private bool _energyflag;
	
	/// <summary>
	/// True from the fourth warp machine until warpMachine finishes; the deploy methods refuse
	/// power-ups and killallpowerup keeps clearing them while it is set.
	/// </summary>
	private bool _warpflag;
	
	/// <summary>
	/// These flags are true while the matching countdown coroutine runs, so a second deploy reuses
	/// the running timer instead of starting another.
	/// </summary>
	private bool _muncherflag;
	private bool _shieldflag;
	private bool _jetpackflag;
	private bool _splicerflag;
	
	/// <summary>
	/// Index into PlayerData.Achievements of the next tier to track for each counter, or -1 once
	/// every tier is reached or the counter is past them.
	/// </summary>
	private int _achdeathid = -1;
	private int _achshieldid = -1;
	private int _achmunchid = -1;
	private int _achwarpid = -1;
	private int _achpowid = -1;
	private int _achjetid = -1;
	private int _achsplicerid = -1;
	
	private void Awake()
	{
		// No shield exists at start; deployShield creates one.
		Shield = null;
		StatePlayer.Enable = true;
		// Publishes the instance ids of the muncher objects in StatePlayer so other code can
		// recognise them by id.
		StatePlayer.MuncherRangeID = MuncherRange.gameObject.GetInstanceID();
		MuncherRange.localScale = new Vector3(StatePlayer.MunchRange, StatePlayer.MunchRange, 1);
		MuncherRange.gameObject.SetActive(false);
		
		StatePlayer.MuncherID = Muncher.gameObject.GetInstanceID();
		
		// Must run before the controller lookup is used, and only needs StatePlayer energy values.
		initEnergyCPoint();
		
		_controller = (RunnerController)GetComponent(typeof(RunnerController));
		
		_currentenergy = StatePlayer.CurrentEnergy;
		_drawinterval = 0.2f;
		
		_dfallflag = false;
		_portalflag = false;
		_portal = null;
		
		initDeathAchievement();
		initMunchAchievement();
		initShieldAchievement();
		initSuperChargeAchievement();
		initWarpAchievement();
		initJetpackAchievement();
		initSplicerAchievement();
	}
	
	/// <summary>
	/// Returns the character to a playable state after any death path, clearing the same flags
	/// Awake sets plus the power-up flags, and re-reading energy and achievement tiers.
	/// StopCoroutine("deathfall") only works because that coroutine was started by name.
	/// </summary>
	public void reviveCharacter()
	{
		StopCoroutine("deathfall");
		GameManager.WarpCamera.resetFlag();
		
		StatePlayer.revive();
		
		_controller.resetValues();
		_controller.Controllable = true;
		
		GameManager.UICamera.UIFrame.Powerbar.resetFlags();
		
		// Death and portal paths make the body kinematic; turning it back lets physics move the
		// runner again.
		rigidbody2D.isKinematic = false;
		
		_dfallflag = false;
		_portalflag = false;
		_portal = null;
		
		initEnergyCPoint();
		
		_currentenergy = StatePlayer.CurrentEnergy;
		_energyflag = false;
		
		_warpflag = false;
		
		_muncherflag = false;
		_shieldflag = false;
		_jetpackflag = false;
		_splicerflag = false;
		
		initDeathAchievement();
		initMunchAchievement();
		initShieldAchievement();
		initSuperChargeAchievement();
		initWarpAchievement();
		initJetpackAchievement();
		initSplicerAchievement();
	}
	
	/// <summary>
	/// Mirrors the application's pause state into the game-wide pause flag.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		GameManager.PauseFlag = pauseStatus;
	}

	// Update is called once per frame
	private void Update () 
	{

	}

	/// <summary>
	/// With a shield active the hit only plays a shield particle and flashes the character; this
	/// method does not change CurrentShield. Without a shield, the runner is knocked back by force
	/// and killed. IsInvulnerable blocks both paths.
	/// </summary>
	public void applyDamage(string animationName, Vector2 force)
	{
		if(!StatePlayer.IsInvulnerable)
		{
			if(StatePlayer.CurrentShield > 0)
			{
				// The particle variant depends on whether this hit takes the last shield point:
				// with one point left the argument is true, with more it is false.
				if(StatePlayer.CurrentShield - 1 <= 0)
				{
					Shield.playShieldParticle(true);
				}
				else
				{
					Shield.playShieldParticle(false);
				}
				StartCoroutine("charaflash");
			}
			else
			{				
				// Clears any flash left by charaflash, since disablePowerUp below stops that
				// coroutine mid-cycle.
				_controller.AnimationSprite.Objects[0].		//Chara
								GetChild(0).				//Sprite Mover
								renderer.sharedMaterial.SetFloat("_FlashAmount", 0);
				
				// Ends every power-up, trail included; its StopAllCoroutines also halts any
				// running flash or countdown.
				disablePowerUp(true);
				
				if(GameManager.GameCamera.camera.orthographicSize != GameManager.GameCamera.DefaultOrthoValue)
				{
					GameManager.GameCamera.zoomToDefault(0.2f);
				}
				if(GameManager.GameCamera.Offset != GameManager.GameCamera.DefaultOffset)
				{
					GameManager.GameCamera.offsetToDefault(0.2f);
				}
				
				// The velocity is zeroed before AddForce, so the knockback depends only on force
				// and not on the running speed.
				rigidbody2D.gravityScale = 2;
				rigidbody2D.velocity = Vector2.zero;
				rigidbody2D.AddForce(force);
				
				_controller.StepParticle.particleSystem.Stop();
				
				GameManager.GameCamera.vibrate(0.2);
				GameManager.GameCamera.startShake(0.25f, 0.1f);
				
				// Music stops only when no automatic revive remains, that is, when the revive menu
				// will be shown.
				if(StatePlayer.ReviveCount <= 0)
				{ 
					GameManager.GameCamera.GetComponent<GameSoundManager>().stopBGM();
				}
				
				_controller.SFXManager.playCrashSFX();
				
				_controller.AnimationSprite.playAnimation(animationName);
				_controller.State = CharaState.Die;
				
				// Enable is still true only on the first fatal event of a life, so hiding the UI,
				// scheduling a revive and counting the death happen once even if damage and a fall
				// both occur.
				if(StatePlayer.Enable)
				{
					GameManager.MapManager.DeathPosition = transform.position.x;
					
					GameManager.UICamera.UIFrame.WarpDoc.hide();
					GameManager.UICamera.UIFrame.EnergyBar.hide();
					GameManager.UICamera.UIFrame.Score.hide();
					GameManager.UICamera.UIFrame.PauseButton.hide();
					
					if(StatePlayer.ReviveCount > 0)
					{
						// Auto-revives are spent first: with ReviveCount 2, this death revives
						// after 3 seconds and doAutoRevive lowers the count to 1.
						Invoke("doAutoRevive", 3);
					}
					else
					{
						Invoke("showReviveMenu", 1);
					}
					
					addDeathAchievement();
					addPowerupChallenge(DailyChallengeType.Death);
				}
				
				StatePlayer.Enable = false;
			}
		}
	}
	
	/// <summary>
	/// Handles falling out of the level. An energy-boosted runner is not killed: it rises back
	/// through superchargefall and is revived through doSuperChargeRevive. Otherwise the runner
	/// hops up and drops off screen like a death. The fall is still counted toward achievements and
	/// challenges in both cases.
	/// </summary>
	public void applyDeathFall()
	{
		if(!_dfallflag)
		{
			_dfallflag = true;
			
			if(StatePlayer.ReviveCount <= 0 && !StatePlayer.IsEnergyBoosted)
			{
				GameManager.GameCamera.GetComponent<GameSoundManager>().stopBGM();
			}
			
			_controller.SFXManager.stopStepSFX();
			_controller.StepParticle.particleSystem.Stop();
			
			_controller.State = CharaState.Die;
			
			_controller.AnimationSprite.Objects[0].		//Chara
							GetChild(0).				//Sprite Mover
							renderer.sharedMaterial.SetFloat("_FlashAmount", 0);
			
			if(StatePlayer.Enable && !StatePlayer.IsEnergyBoosted)
			{
				GameManager.MapManager.DeathPosition = transform.position.x;
				
				GameManager.UICamera.UIFrame.WarpDoc.hide();
				GameManager.UICamera.UIFrame.EnergyBar.hide();
				GameManager.UICamera.UIFrame.Score.hide();
				GameManager.UICamera.UIFrame.PauseButton.hide();
				
				// The IsInvoking checks skip scheduling when applyDamage has already queued a
				// revive or menu for this life.
				if(StatePlayer.ReviveCount > 0 && !IsInvoking("doAutoRevive"))
				{
					Invoke("doAutoRevive", 2);
				}
				else if(!IsInvoking("showReviveMenu") && !IsInvoking("doAutoRevive"))
				{
					Invoke("showReviveMenu", 1);
				}
			}

			// A supercharge is used up to survive the fall: energy goes to 0, the bar refreshes,
			// and the revive comes from doSuperChargeRevive instead of the revive menu.
			if(StatePlayer.IsEnergyBoosted)
			{
				GameManager.MapManager.DeathPosition = transform.position.x;
				
				_controller.AnimationSprite.playAnimation("jump");
				StatePlayer.IsEnergyBoosted = false;
				StatePlayer.CurrentEnergy = 0;
				GameManager.UICamera.UIFrame.EnergyBar.updateValue();
				Invoke("doSuperChargeRevive", 1);
				// disablePowerUp calls StopAllCoroutines, so it must run before the fall coroutine
				// starts, or the fall would be stopped at once. Passing false leaves the trail on.
				disablePowerUp(false);
				StartCoroutine("superchargefall");
			}
			else
			{
				_controller.AnimationSprite.playAnimation("kill_fall");
				disablePowerUp(true);
				StartCoroutine("deathfall");
			}
			
			if(GameManager.GameCamera.camera.orthographicSize != GameManager.GameCamera.DefaultOrthoValue)
			{
				GameManager.GameCamera.zoomToDefault(0.2f);
			}
			if(GameManager.GameCamera.Offset != GameManager.GameCamera.DefaultOffset)
			{
				GameManager.GameCamera.offsetToDefault(0.2f);
			}
			
			addDeathAchievement();
			addPowerupChallenge(DailyChallengeType.DeathFall);
			addPowerupChallenge(DailyChallengeType.Death);
			
			StatePlayer.Enable = false;
		}
	}
	
	/// <summary>
	/// Kinematic fall animation: the runner eases up 5 units, the camera stops following, and the
	/// runner eases down 10 units off screen. Each frame Lerp covers deltaTime*7 (then
	/// deltaTime*3.5) of the remaining gap, so movement slows near the target. Each loop ends once
	/// the gap is under 0.01.
	/// </summary>
	private IEnumerator deathfall()
	{
		float destination = transform.position.y + 5;
		float delta = transform.position.y - destination;
		
		rigidbody2D.isKinematic = true;
		
		while(Mathf.Abs(delta) >= 0.01f)
		{
			Vector3 pos = transform.position;
			pos.y = Mathf.Lerp(transform.position.y, destination, Time.deltaTime * 7);
			transform.position = pos;
			
			delta = transform.position.y - destination;
			
			yield return new WaitForEndOfFrame();
		}
		
		GameManager.GameCamera.initFollow(null);
		GameManager.GameCamera.Speed = 0;
		
		destination = transform.position.y - 10;
		delta = transform.position.y - destination;
	
		while(Mathf.Abs(delta) >= 0.01f)
		{
			Vector3 pos = transform.position;
			pos.y = Mathf.Lerp(transform.position.y, destination, Time.deltaTime * 3.5f);
			transform.position = pos;
			
			delta = transform.position.y - destination;
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Kinematic rise for a boosted fall: 5 units at 10*5 = 50 units per second, then the camera
	/// stops following and the runner climbs 15 more units at 75 units per second. Mathf.Min stops
	/// each leg exactly on its destination, which is what ends the loops.
	/// </summary>
	IEnumerator superchargefall ()
	{				
		float destination = transform.position.y + 5;
		float dis = 10;
		
		rigidbody2D.isKinematic = true;
		GameManager.GameCamera.Speed = 8;
		
		while(transform.position.y < destination)
		{
			Vector3 pos = transform.position;
			pos.y = Mathf.Min(transform.position.y + dis * Time.deltaTime * 5, destination);
			GameManager.Player.position = pos;
			
			yield return new WaitForFixedUpdate();
		}

		dis = 15;
		destination += 15;
		
		GameManager.GameCamera.initFollow(null);
		GameManager.GameCamera.Speed = 0;

		while(transform.position.y < destination)
		{
			Vector3 pos = transform.position;
			pos.y = Mathf.Min(transform.position.y + dis * Time.deltaTime * 5, destination);
			GameManager.Player.position = pos;
			
			yield return new WaitForFixedUpdate();
		}
	}
	
	/// <summary>
	/// Starts the level-exit sequence once per life. Power-ups are dropped and physics is frozen so
	/// portalmove alone controls the position.
	/// </summary>
	public void applyPortalMovement(PortalBehaviour portal)
	{
		if(!_portalflag)
		{
			disablePowerUp(true);

			rigidbody2D.isKinematic = true;
			_portalflag = true;
			_portal = portal;
			_controller.SFXManager.stopStepSFX();
			_controller.State = CharaState.Die;
			_controller.StepParticle.particleSystem.Stop();
			_controller.AnimationSprite.setSpeed(1000);
			_controller.AnimationSprite.playAnimation("warp");
			StartCoroutine("portalmove");
		}
	}
	
	/// <summary>
	/// Pulls the runner toward a point 0.3 below the portal centre until within 0.2 units, then
	/// hides the sprite and plays the portal effect. After that it fades out, records the completed
	/// level and green-hole counts, unlocks any linked level, advances the selected level, saves,
	/// and loads the transition scene.
	/// </summary>
	IEnumerator portalmove()
	{
	    Vector3 portalpos = _portal.transform.position;
		portalpos.y -= 0.3f;
		float distance = Vector3.Distance(transform.position, portalpos);

		while(distance > 0.2f)
		{
			this.transform.position = Vector3.Slerp(this.transform.position
													, portalpos
													, 5 * Time.deltaTime);

			distance = Vector3.Distance(transform.position, portalpos);

			yield return new WaitForEndOfFrame();
		}
		
		_controller.AnimationSprite.gameObject.SetActive(false);
		
		if(PlayerData.EnableSFX)
		{
			_portal.GetComponent<AudioSource>().Play();
		}
		
		_portal.animator.Play("blow");
		
		yield return new WaitForSeconds(2);
		
		GameManager.UICamera.Fader.fadeIn(true);
		
		yield return new WaitForSeconds(1 * Time.timeScale);
		
		PlayerData.GreenHoleCount ++;
		StatePlayer.GreenHoleCount ++;
		PlayerData.LevelDatas[StatePlayer.SelectedLevel].CompleteFlag = true;
		
		if(_portal.GetComponent<LevelUnlocker>() != null)
		{
			_portal.GetComponent<LevelUnlocker>().unlockLevel();
		}
		
		// Runs after CompleteFlag is set, because it changes StatePlayer.SelectedLevel, which
		// indexed the level just finished.
		StatePlayer.setNextLevel();
		
		XMLManager.writeData();

		Application.LoadLevel("level Transition");
	}
	
	private void showReviveMenu()
	{
		GameManager.UICamera.UIFrame.ReviveMenu.gameObject.SetActive(true);
		GameManager.UICamera.UIFrame.ReviveMenu.show();
	}
	
	/// <summary>
	/// Starts the map manager's revive routine and spends one automatic revive.
	/// </summary>
	private void doAutoRevive()
	{
		GameManager.MapManager.StartCoroutine("reviveplayer");
		StatePlayer.ReviveCount --;
	}
	
	private void doSuperChargeRevive()
	{
		GameManager.MapManager.StartCoroutine("superchargerevive");
	}
		
	/// <summary>
	/// Turns off every active power-up and stops all coroutines on this component, including
	/// countdowns, flashes and energy animations. disableTrail controls whether the boost trail and
	/// boost are stopped; the supercharge fall passes false to keep them. The energy checkpoint is
	/// recomputed afterwards because energy may have changed.
	/// </summary>
	private void disablePowerUp(bool disableTrail)
	{
		StopAllCoroutines();
		
		if(StatePlayer.CurrentShield > 0 || Shield != null)
		{
			Shield.playShieldParticle(true);
			
			StatePlayer.CurrentShield = 0;
		}
		
		if(StatePlayer.IsEnergyBoosted)
		{
			StatePlayer.IsEnergyBoosted = false;
			
			GameManager.UICamera.UIFrame.EnergyBar.animator.Play("Empty");

			if(disableTrail)
			{
				_controller.Trail.setEnable(false);
			}
		}
		else if(StatePlayer.CurrentEnergy >= StatePlayer.MaxEnergy)
		{
			StatePlayer.IsEnergyBoosted = false;
			StatePlayer.CurrentEnergy --;
			
			GameManager.UICamera.UIFrame.EnergyBar.updateValue();
			GameManager.UICamera.UIFrame.EnergyBar.animator.Play("Empty");
			
			if(disableTrail)
			{
				_controller.Trail.setEnable(false);
			}
		}
		
		if(disableTrail)
		{
			_controller.stopBoost();
		}
		
		initEnergyCPoint();
		
		if(StatePlayer.IsMunching)
		{	
			StatePlayer.IsMunching = false;
			Muncher.setEnable(false);
			MuncherRange.gameObject.SetActive(false);
		}
		
		// Four machines means a warp is pending; dying drops the count back to 3 so the warp does
		// not stay armed after revival.
		if(StatePlayer.MachineCount >= 4)
		{
			StatePlayer.MachineCount = 3;
			GameManager.UICamera.UIFrame.WarpDoc.setTexture(StatePlayer.MachineCount);
		}
		
		if(StatePlayer.JetpackFlag)
		{
			StatePlayer.JetpackFlag = false;
			_controller.JetManager.setJetpack(false);
		}
		
		if(StatePlayer.SplicerFlag)
		{
			StatePlayer.SplicerFlag = false;
			Splicer.setEnable(false);
		}
	}
	
	/// <summary>
	/// Makes the runner immune for interval seconds and flashes it meanwhile; vulnerableReset ends
	/// both, because charaflash checks the flag every cycle.
	/// </summary>
	public void setInvulnerable(float interval)
	{
		StatePlayer.IsInvulnerable = true;
		StartCoroutine("charaflash");
		Invoke("vulnerableReset", interval);
	}
	
	/// <summary>
	/// Blinks the character every 0.1 seconds through the _FlashAmount property of its shared
	/// material, so every renderer using that material blinks with it. The loop exits once
	/// IsInvulnerable is false, always leaving the amount at 0.
	/// </summary>
	private IEnumerator charaflash()
	{
		while(StatePlayer.IsInvulnerable)
		{
			_controller.AnimationSprite.Objects[0].		//Chara
							GetChild(0).				//Sprite Mover
							renderer.sharedMaterial.SetFloat("_FlashAmount", 1);
			
			yield return new WaitForSeconds(0.1f);
			
			_controller.AnimationSprite.Objects[0].		//Chara
							GetChild(0).				//Sprite Mover
							renderer.sharedMaterial.SetFloat("_FlashAmount", 0);
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	private void vulnerableReset()
	{
		StatePlayer.IsInvulnerable = false;
	}
	
	/// <summary>
	/// Blinks the jetpack renderer every 0.1 seconds while the jet manager reports invulnerability,
	/// leaving it visible when the loop ends.
	/// </summary>
	private IEnumerator jetpackflash()
	{
		while(_controller.JetManager.IsInvulnerable)
		{
			_controller.JetManager.Jetpack.JetpackRenderer.renderer.enabled = false;
			
			yield return new WaitForSeconds(0.1f);
			
			_controller.JetManager.Jetpack.JetpackRenderer.renderer.enabled = true;
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Spawns a fresh shield one unit above the runner, refills CurrentShield to MaxShield, and
	/// starts the expiry timer unless one is already running. In that case the older timer keeps
	/// its original end time.
	/// </summary>
	public void deployShield()
	{
		if(!_warpflag)
		{
			GameManager.UICamera.UIFrame.Powerbar.spawnShield();
			
			Vector3 spawnpos = transform.position;
			spawnpos.y ++;
			
			Shield = (ShieldBehaviour)Instantiate(ShieldTemplate, spawnpos, Quaternion.identity);
			Shield.transform.parent = transform;
			StatePlayer.CurrentShield = (int)StatePlayer.MaxShield.Value;
			
			if(!_shieldflag)
			{
				StartCoroutine("countdownShield");
			}
			
			addShieldAchievement();
			addPowerupChallenge(DailyChallengeType.Shield);
		}
	}
	
	/// <summary>
	/// After ShieldInterval seconds, a shield that still exists is despawned and the runner gets
	/// invulnerability with a flash.
	/// </summary>
	IEnumerator countdownShield()
	{
		_shieldflag = true;
		
		yield return new WaitForSeconds(StatePlayer.ShieldInterval.Value);
		
		if(Shield != null)
		{
			StatePlayer.IsInvulnerable = true;
			
			StartCoroutine("charaflash");
			
			Shield.despawn();
		}
		
		_shieldflag = false;
	}
	
	/// <summary>
	/// Enables the muncher at the runner's position with its range object, starting the expiry
	/// timer only if none is running.
	/// </summary>
	public void deployMuncher()
	{
		if(!_warpflag)
		{
			GameManager.UICamera.UIFrame.Powerbar.spawnMuncher();
			
			StatePlayer.IsMunching = true;
			Muncher.SpawnPosition = transform.position;
			Muncher.setEnable(true);
			MuncherRange.gameObject.SetActive(true);
		
			if(!_muncherflag)
			{
				StartCoroutine("countdownMuncher");
			}
		
			addMunchAchievement();
			addPowerupChallenge(DailyChallengeType.Muncher);
		}
	}
	
	private IEnumerator countdownMuncher()
	{
		_muncherflag = true;
		
		yield return new WaitForSeconds(StatePlayer.MunchInterval.Value);
		
		// After a death the muncher stays as disablePowerUp left it; the flag is still cleared so
		// the next deploy can start a timer.
		if(StatePlayer.Enable)
		{
			StatePlayer.IsMunching = false;
			Muncher.setEnable(false);
			MuncherRange.gameObject.SetActive(false);
		}
		
		_muncherflag = false;
	}
	
	/// <summary>
	/// Raises the target energy (clamped to 0..MaxEnergy) and starts the fill animation. Because of
	/// the clamp, a target of MaxEnergy*2 is never reached here.
	/// </summary>
	public void addEnergy(float val) 
	{
		_currentenergy = Mathf.Clamp(_currentenergy + val, 0, StatePlayer.MaxEnergy);
		StartCoroutine("increaseEnergy");
	}
	
	/// <summary>
	/// Fills the bar toward _currentenergy in _drawinterval seconds. Example: CurrentEnergy 30,
	/// target 50, deltaVal 20, so each frame adds deltaTime*20/0.2, that is 100 per second, and the
	/// bar reaches 50 in 0.2 seconds. Afterwards it checks the checkpoint: crossing half plays the
	/// 50 percent animation, and crossing full plays the 100 percent animation and starts the
	/// supercharge.
	/// </summary>
	private IEnumerator increaseEnergy()
	{
		EnergybarBehaviour progressBar = GameManager.UICamera.UIFrame.EnergyBar;

		float deltaVal = _currentenergy - StatePlayer.CurrentEnergy;
		
		while(StatePlayer.CurrentEnergy < _currentenergy)
		{
			StatePlayer.CurrentEnergy = Mathf.Min(_currentenergy, StatePlayer.CurrentEnergy + ((Time.deltaTime * deltaVal) / _drawinterval));
			
			progressBar.updateValue();
			
			yield return new WaitForEndOfFrame();
		}
		
		if(StatePlayer.Enable)
		{
			progressBar.animator.SetTrigger("pop_trigger");
		}
		
		// Example with MaxEnergy 100: from 40 the checkpoint is 50. Reaching 55 plays 50percent
		// and moves the checkpoint to 100. Reaching 100 plays 100percent and starts spawnEnergy.
		if(StatePlayer.CurrentEnergy >= _energycpoint)
		{	
			if(_energycpoint <= StatePlayer.MaxEnergy / 2)
			{
				progressBar.animator.Play("50percent", 1);
			}
			else if(_energycpoint <= StatePlayer.MaxEnergy)
			{ 
				progressBar.animator.Play("100percent", 1);
				
				if(!_energyflag)
				{
					StartCoroutine("spawnEnergy");
				}
			}
			
			initEnergyCPoint();
		}
	}
	
	/// <summary>
	/// Turns a full bar into a supercharge. It waits for the power bar animation, boosts the
	/// controller, removes the shield and jetpack, then drains energy. During a warp the bar
	/// instead loses one point and the checkpoint is recomputed, so the bar is no longer counted as
	/// full.
	/// </summary>
	private IEnumerator spawnEnergy()
	{
		if(!_warpflag)
		{
			_energyflag = true;
			
			StatePlayer.IsEnergyBoosted = true;
			
			GameManager.UICamera.UIFrame.Powerbar.spawnEnergy();
			
			yield return new WaitForEndOfFrame();
			
			// The first frame is waited out before polling, so PlayingEnergy has been set by
			// spawnEnergy on the power bar before it is read.
			while(GameManager.UICamera.UIFrame.Powerbar.PlayingEnergy)
			{
				yield return new WaitForEndOfFrame();
			}
			
			_controller.boost();
			
			if(StatePlayer.CurrentShield > 0)
			{
				StopCoroutine("countdownShield");
				
				Shield.playShieldParticle(true);
				
				StatePlayer.CurrentShield = 0;
				_shieldflag = false;
			}

			if(StatePlayer.JetpackFlag)
			{
				StopCoroutine("countdownjetpack");
				
				StatePlayer.JetpackFlag = false;
				_controller.JetManager.setJetpack(false);
				
				_jetpackflag = false;
			}

			StartCoroutine("decreaseEnergy");
		}
		else
		{
			StatePlayer.CurrentEnergy --;
			GameManager.UICamera.UIFrame.EnergyBar.updateValue();
			
			initEnergyCPoint();
		}
	}
	
	/// <summary>
	/// Drains the whole bar linearly over EnergyInterval seconds. Example: energy 100, interval 5
	/// gives deltaVal 100 and removes 20 per second, so the bar is empty in 5 seconds. The boost
	/// then ends and the runner gets 2 seconds of invulnerability.
	/// </summary>
	private IEnumerator decreaseEnergy()
	{
		GameManager.GameCamera.zoomToDefault(0.5f);
		
		addSuperChargeAchievement();
		addPowerupChallenge(DailyChallengeType.SuperCharge);
		
		EnergybarBehaviour progressBar = GameManager.UICamera.UIFrame.EnergyBar;
		
		float deltaVal = StatePlayer.CurrentEnergy;
		// Zeroing the fill target also stops any increaseEnergy loop still running, since its
		// condition compares against this field.
		_currentenergy = 0;
		
		progressBar.animator.Play("iconShake");
		
		while(StatePlayer.CurrentEnergy > _currentenergy)
		{
			StatePlayer.CurrentEnergy = Mathf.Max(_currentenergy, 
			StatePlayer.CurrentEnergy - ((Time.deltaTime * deltaVal) / StatePlayer.EnergyInterval.Value));
			
			progressBar.updateValue();
			
			yield return new WaitForEndOfFrame();
		}
		
		progressBar.animator.Play("Empty");
		initEnergyCPoint();
		_energyflag = false;
		
		_controller.stopBoost();
		
		StatePlayer.IsEnergyBoosted = false;
		
		GameManager.GameCamera.zoomToDefault(0.5f);
		
		setInvulnerable(2.0f);
	}
	
	/// <summary>
	/// Picks the next threshold above the current energy. With MaxEnergy 100: energy 30 gives 50,
	/// energy 70 gives 100, and a full bar of 100 gives 200.
	/// </summary>
	private void initEnergyCPoint()
	{
		if(StatePlayer.CurrentEnergy >= StatePlayer.MaxEnergy)
		{
			_energycpoint = StatePlayer.MaxEnergy * 2;
		}
		else if(StatePlayer.CurrentEnergy >= StatePlayer.MaxEnergy / 2)
		{
			_energycpoint = StatePlayer.MaxEnergy;
		}
		else
		{
			_energycpoint = StatePlayer.MaxEnergy / 2;
		}
	}
	
	/// <summary>
	/// Counts a collected warp machine; further machines are ignored once four are held.
	/// </summary>
	public void addMachine()
	{
		if(StatePlayer.MachineCount < 4)
		{
			StartCoroutine("warpMachine");
		}
	}
	
	/// <summary>
	/// Records the machine and updates the warp display. At the fourth machine it blocks new
	/// power-ups, makes the runner invulnerable, and keeps clearing active ones until the power bar
	/// warp animation ends. It then switches the controller and both cameras into warp mode.
	/// </summary>
	private IEnumerator warpMachine ()
	{
		StatePlayer.MachineCount ++;
		GameManager.UICamera.UIFrame.WarpDoc.setTexture(StatePlayer.MachineCount);
		if(StatePlayer.MachineCount >= 4)
		{			
			_warpflag = true;
			
			StatePlayer.IsInvulnerable = true;
			StartCoroutine("killallpowerup");
			
			GameManager.UICamera.UIFrame.Powerbar.spawnWarp();
			
			while(GameManager.UICamera.UIFrame.Powerbar.PlayingWarp)
			{
				yield return new WaitForEndOfFrame();
			}
			
			_controller.warpTrans();
			GameManager.UICamera.UIFrame.WarpDoc.hide();
			GameManager.UICamera.UIFrame.EnergyBar.hide();

			GameManager.GameCamera.warpZoneMode(true);
			GameManager.WarpCamera.warpZoneMode(true);
			
			addWarpAchievement();
			addPowerupChallenge(DailyChallengeType.Warpzone);
		}

		// Clearing the flag here also ends the killallpowerup loop, which checks it every frame.
		_warpflag = false;
	}
	
	public void stopWarpMode()
	{
		GameManager.WarpCamera.warpZoneMode(false);
	}
	
	/// <summary>
	/// Each frame during the warp start, cancels any running power-up and its countdown, so one
	/// that starts mid-animation is cleared too. The supercharge leaves one point less than its
	/// current energy, as spawnEnergy does during a warp.
	/// </summary>
	IEnumerator killallpowerup()
	{
		while(_warpflag)
		{
			if(StatePlayer.IsEnergyBoosted)
			{
				StopCoroutine("decreaseEnergy");
				StatePlayer.IsEnergyBoosted = false;
				StatePlayer.CurrentEnergy --;
				
				initEnergyCPoint();
				_energyflag = false;
			}
			if(StatePlayer.IsMunching)
			{	
				StopCoroutine("countdownMuncher");
				StatePlayer.IsMunching = false;
				
				Muncher.setEnable(false);
				MuncherRange.gameObject.SetActive(false);
				
				_muncherflag = false;
			}
			
			if(StatePlayer.CurrentShield > 0)
			{
				StopCoroutine("countdownShield");
				Shield.playShieldParticle(true);
				
				StatePlayer.CurrentShield = 0;
				
				_shieldflag = false;
			}
			
			if(StatePlayer.JetpackFlag)
			{
				StopCoroutine("countdownjetpack");
				StopCoroutine("jetpackflash");
				
				StatePlayer.JetpackFlag = false;
				_controller.JetManager.setJetpack(false);
				
				_jetpackflag = false;
			}
			
			if(StatePlayer.SplicerFlag)
			{
				StopCoroutine("countdownSplicer");
				
				StatePlayer.SplicerFlag = false;
				Splicer.setEnable(false);
				
				_splicerflag = false;
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Sets gravity and starts the jetpack countdown; the jetpack itself turns on only after the
	/// power bar animation.
	/// </summary>
	public void deployJetpack()
	{
		if(!_warpflag)
		{
			rigidbody2D.gravityScale = 2;
			
			if(!_jetpackflag)
			{
				StartCoroutine("countdownjetpack");
			}
			
			addJetAchievement();
			addPowerupChallenge(DailyChallengeType.Jetpack);
		}
	}
	
	/// <summary>
	/// After the power bar animation, it enables the jetpack for JetpackInterval+1 seconds. It then
	/// flashes it for 2 invulnerable seconds and removes it. Example: interval 5 gives 6 seconds of
	/// normal use, then the 2-second flash.
	/// </summary>
	private IEnumerator countdownjetpack()
	{
		_jetpackflag = true;
		
		GameManager.UICamera.UIFrame.Powerbar.spawnJetpack();
		
		yield return new WaitForEndOfFrame();
		
		while(GameManager.UICamera.UIFrame.Powerbar.PlayingJetpack)
		{
			yield return new WaitForEndOfFrame();
		}
		
		StatePlayer.JetpackFlag = true;
		_controller.JetManager.setJetpack(true);
		
		GameManager.GameCamera.zoomToDefault(0.5f);
		GameManager.GameCamera.offsetToDefault(0.5f);
		
		yield return new WaitForSeconds(StatePlayer.JetpackInterval.Value+1);
		
		_controller.JetManager.IsInvulnerable = true;
		StartCoroutine("jetpackflash");
		
		yield return new WaitForSeconds(2.0f);
		
		_controller.JetManager.IsInvulnerable = false;
		StatePlayer.JetpackFlag = false;
		_controller.JetManager.setJetpack(false);
		
		if(StatePlayer.Enable)
		{
			GameManager.GameCamera.zoomToDefault(0.5f);
		}
		
		_jetpackflag = false;
	}
	
	/// <summary>
	/// Enables the splicer at the runner's position, starting its expiry timer only if none is
	/// running.
	/// </summary>
	public void deploySplicer()
	{
		if(!_warpflag)
		{
			GameManager.UICamera.UIFrame.Powerbar.spawnSplicer();
			
			StatePlayer.SplicerFlag = true;
			Splicer.SpawnPosition = transform.position;
			Splicer.setEnable(true);
		
			if(!_splicerflag)
			{
				StartCoroutine("countdownSplicer");
			}
		
			addSplicerAchievement();
			addPowerupChallenge(DailyChallengeType.Splicer);
		}
	}
	
	private IEnumerator countdownSplicer()
	{
		_splicerflag = true;
		
		yield return new WaitForSeconds(StatePlayer.SplicerInterval.Value);
		
		if(StatePlayer.Enable)
		{
			StatePlayer.SplicerFlag = false;
			
			Splicer.setEnable(false);
		}
		
		_splicerflag = false;
	}
	
	/// <summary>
	/// Each init method picks the first tier whose required amount the counter has not yet reached.
	/// Example: DeathCount 4 with Achievements[27] requiring 5 tracks id 27. Once the count reaches
	/// it, the id becomes -1 and the counter stops being incremented.
	/// </summary>
	private void initDeathAchievement()
	{
		if(PlayerData.DeathCount < PlayerData.Achievements[27].Requirement.Amount)
		{
			_achdeathid = 27;
		}
		else
		{
			_achdeathid = -1;
		}
	}

	/// <summary>
	/// Two-tier variant: tier one while below its amount, then tier two, then -1 when both are
	/// passed.
	/// </summary>
	private void initShieldAchievement()
	{
		if(PlayerData.ShieldCount < PlayerData.Achievements[8].Requirement.Amount)
		{
			_achshieldid = 8;
		}
		else if(PlayerData.ShieldCount < PlayerData.Achievements[49].Requirement.Amount)
		{
			_achshieldid = 49;
		}
		else
		{
			_achshieldid = -1;
		}
	}
	
	private void initMunchAchievement()
	{
		if(PlayerData.MuncherCount < PlayerData.Achievements[7].Requirement.Amount)
		{
			_achmunchid = 7;
		}
		else if(PlayerData.MuncherCount < PlayerData.Achievements[48].Requirement.Amount)
		{
			_achmunchid = 48;
		}
		else
		{
			_achmunchid = -1;
		}
	}

	private void initWarpAchievement()
	{
		if(PlayerData.WarpCount < PlayerData.Achievements[10].Requirement.Amount)
		{
			_achwarpid = 10;
		}
		else if(PlayerData.WarpCount < PlayerData.Achievements[51].Requirement.Amount)
		{
			_achwarpid = 51;
		}
		else
		{
			_achwarpid = -1;
		}
	}
	
	private void initSuperChargeAchievement()
	{
		if(PlayerData.PowerCount < PlayerData.Achievements[9].Requirement.Amount)
		{
			_achpowid = 9;
		}
		else if(PlayerData.PowerCount < PlayerData.Achievements[50].Requirement.Amount)
		{
			_achpowid = 50;
		}
		else
		{
			_achpowid = -1;
		}
	}
	 
	private void initJetpackAchievement()
	{
		if(PlayerData.JetpackCount < PlayerData.Achievements[40].Requirement.Amount)
		{
			_achjetid = 40;
		}
		else if(PlayerData.JetpackCount < PlayerData.Achievements[52].Requirement.Amount)
		{
			_achjetid = 52;
		}
		else
		{
			_achjetid = -1;
		}
	}
	
	private void initSplicerAchievement()
	{
		if(PlayerData.SplicerCount < PlayerData.Achievements[41].Requirement.Amount)
		{
			_achsplicerid = 41;
		}
		else if(PlayerData.SplicerCount < PlayerData.Achievements[53].Requirement.Amount)
		{
			_achsplicerid = 53;
		}
		else
		{
			_achsplicerid = -1;
		}
	}
		
	/// <summary>
	/// Counts one event only while a tier is tracked. When its requirement check passes, it updates
	/// the achievement, notifies once if the achievement is new and not yet shown, and re-runs init
	/// to move to the next tier.
	/// </summary>
	private void addDeathAchievement()
	{
		if(_achdeathid > 0)
		{
			PlayerData.DeathCount ++;
			
			if(PlayerData.Achievements[_achdeathid].Requirement.check())
			{
				PlayerData.Achievements[_achdeathid].updateStatus();
				
				if(PlayerData.Achievements[_achdeathid].Status == AchievementStatus.New && !PlayerData.Achievements[_achdeathid].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(_achdeathid);
				}
				
				initDeathAchievement();
			}
		}
	}
		
	private void addShieldAchievement()
	{
		if(_achshieldid > 0)
		{
			PlayerData.ShieldCount ++;
			
			if(PlayerData.Achievements[_achshieldid].Requirement.check())
			{
				PlayerData.Achievements[_achshieldid].updateStatus();
				
				if(PlayerData.Achievements[_achshieldid].Status == AchievementStatus.New && !PlayerData.Achievements[_achshieldid].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(_achshieldid);
				}
				
				initShieldAchievement();
			}
		}
	}
	
	private void addMunchAchievement()
	{
		if(_achmunchid > 0)
		{
			PlayerData.MuncherCount ++;
			
			if(PlayerData.Achievements[_achmunchid].Requirement.check())
			{
				PlayerData.Achievements[_achmunchid].updateStatus();
				
				if(PlayerData.Achievements[_achmunchid].Status == AchievementStatus.New && !PlayerData.Achievements[_achmunchid].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(_achmunchid);
				}
				
				initMunchAchievement();
			}
		}
	}
	
	private void addWarpAchievement()
	{
		if(_achwarpid > 0)
		{
			PlayerData.WarpCount ++;
			
			if(PlayerData.Achievements[_achwarpid].Requirement.check())
			{
				PlayerData.Achievements[_achwarpid].updateStatus();
				
				if(PlayerData.Achievements[_achwarpid].Status == AchievementStatus.New && !PlayerData.Achievements[_achwarpid].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(_achwarpid);
				}
				
				initWarpAchievement();
			}
		}
	}
	
	private void addSuperChargeAchievement()
	{
		if(_achpowid > 0)
		{
			PlayerData.PowerCount ++;
			
			if(PlayerData.Achievements[_achpowid].Requirement.check())
			{
				PlayerData.Achievements[_achpowid].updateStatus();
				
				if(PlayerData.Achievements[_achpowid].Status == AchievementStatus.New && !PlayerData.Achievements[_achpowid].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(_achpowid);
				}
				
				initSuperChargeAchievement();
			}
		}
	}
	
	private void addJetAchievement()
	{
		if(_achjetid > 0)
		{
			PlayerData.JetpackCount ++;
			
			if(PlayerData.Achievements[_achjetid].Requirement.check())
			{
				PlayerData.Achievements[_achjetid].updateStatus();
				
				if(PlayerData.Achievements[_achjetid].Status == AchievementStatus.New && !PlayerData.Achievements[_achjetid].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(_achjetid);
				}
				
				initJetpackAchievement();
			}
		}
	}
	
	private void addSplicerAchievement()
	{
		if(_achsplicerid > 0)
		{
			PlayerData.SplicerCount ++;
			
			if(PlayerData.Achievements[_achsplicerid].Requirement.check())
			{
				PlayerData.Achievements[_achsplicerid].updateStatus();
				
				if(PlayerData.Achievements[_achsplicerid].Status == AchievementStatus.New && !PlayerData.Achievements[_achsplicerid].ShowFlag)
				{
					GameManager.UICamera.UIFrame.Notification.showNotification(_achsplicerid);
				}
				
				initSplicerAchievement();
			}
		}
	}
		
	/// <summary>
	/// Adds one to today's challenge only while it is uncompleted and of the given type; each death
	/// or power-up call site passes its own type.
	/// </summary>
	private void addPowerupChallenge(DailyChallengeType challengeType)
	{
		if(PlayerData.DailyChallenge.Status == DailyChallengeStatus.Uncompleted &&
			PlayerData.DailyChallenge.ChallengeType == challengeType)
		{
			PlayerData.DailyChallenge.addValue(1);
		}
	}
}
