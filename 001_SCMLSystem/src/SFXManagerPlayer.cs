/*
 * Plays player movement sounds from six assigned sources. A flag marks footsteps as started so
 * repeated step calls don't restart them; stopping steps and each action sound clear it, and
 * resume replays only while it is set.
 */
using UnityEngine;

public class SFXManagerPlayer : MonoBehaviour {

	public AudioSource StepSFX;
	public AudioSource JumpSFX;
	public AudioSource LandSFX;
	public AudioSource RollSFX;
	public AudioSource AirDashSFX;
	public AudioSource CrashSFX;

	private bool _stepflag;

	public void playStepSFX(bool isRunning){
		if(isRunning){
			// Pitch is set on every call, so running or walking also retunes a step sound already
			// playing.
			StepSFX.pitch = 1.2f;
		}else{
			StepSFX.pitch = 0.6f;
		}

		if(PlayerData.EnableSFX){
			// Steps don't start while time is slowed or paused (timeScale below 1).
			if(!_stepflag && Time.timeScale >= 1){
				_stepflag = true;
				StepSFX.Play();
			}
		}
	}

	public void stopStepSFX(){
		StepSFX.Stop();
		_stepflag = false;
	}

	public void pauseStepSFX(){
		StepSFX.Pause();
	}

	public void resumeStepSFX(){
		if(_stepflag){
			StepSFX.Play();
		}
	}

	/// <summary>
	/// Jump, land, roll and crash also stop the step source; air dash leaves it playing.
	/// </summary>
	public void playJumpSFX(){
		_stepflag = false;
		if(PlayerData.EnableSFX){
			StepSFX.Stop ();
			JumpSFX.Play();
		}
	}

	public void playLandSFX(){
		_stepflag = false;
		if(PlayerData.EnableSFX){
			StepSFX.Stop();
			LandSFX.Play();
		}
	}

	public void playRollSFX(){
		_stepflag = false;
		if(PlayerData.EnableSFX){
			StepSFX.Stop();
			RollSFX.Play();
		}
	}

	public void playAirDashSFX(){
		_stepflag = false;
		if(PlayerData.EnableSFX){
			AirDashSFX.Play();
		}
	}

	public void playCrashSFX(){
		_stepflag = false;
		if(PlayerData.EnableSFX){
			StepSFX.Stop();
			CrashSFX.Play();
		}
	}
}
