/*
 * Tutorial prompt that pauses play for one move. doCommand slows time to 0.001, takes control from
 * the runner and plays a hint; setcommand then arms Command about 0.3 real seconds later. While
 * Command is armed, listenCommand in Update waits for the matching input: a swipe or tap on
 * handheld, or a key otherwise. It then restores normal time, performs the move on the runner and
 * clears the hint. initrunner fetches the runner once GameManager.Player exists.
 */
using UnityEngine;
using System.Collections;

public class MenuTutorial : MonoBehaviour
{
	public TextMesh TutorialText;
	
	[HideInInspector]
	public Animator Animator;
	
	[HideInInspector]
	public TutorialCommand Command;
	
	private RunnerController _runner;
	
	/// <summary>
	/// Set when a gesture is used and cleared when touch 0 ends, so one touch cannot answer a
	/// second prompt.
	/// </summary>
	private bool _touchflag;
	
	/// <summary>
	/// Holds the command from doCommand until setcommand copies it into Command.
	/// </summary>
	private TutorialCommand _tempcommand;
	
	private void Awake()
	{
		Animator = GetComponent<Animator>();
		Command = TutorialCommand.None;
		_tempcommand = TutorialCommand.None;
		
		StartCoroutine("initrunner");
	}
	
	private IEnumerator initrunner()
	{
		// Polls each frame. doCommand and listenCommand use _runner, which stays null until this
		// loop ends.
		while (GameManager.Player == null)
		{
			yield return new WaitForEndOfFrame();
		}
		
		_runner = GameManager.Player.GetComponent<RunnerController>();
		_runner.Controllable = false;
	}
	
	private void Update()
	{
		if (Command != TutorialCommand.None)
		{
			listenCommand();
		}
		
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				_touchflag = false;
			}
		}
	}
	
	public void doCommand(TutorialCommand command)
	{
		_tempcommand = command;
		
		switch (command)
		{
			case TutorialCommand.Jump:
				Time.timeScale = 0.001f;
				_runner.Controllable = false;
				TutorialText.text = "swipe up to jump";
				// A speed of 1 / 0.001 = 1000 cancels the slowed time, so the hint animates at
				// normal real speed.
				Animator.speed = 1f / Time.timeScale;
				Animator.Play("tutorial@swipeup");
				break;
			case TutorialCommand.Dash:
				Time.timeScale = 0.001f;
				_runner.Controllable = false;
				TutorialText.text = "tap to dash";
				Animator.speed = 1f / Time.timeScale;
				Animator.Play("tutorial@tap");
				break;
			case TutorialCommand.AirDash:
				Time.timeScale = 0.001f;
				_runner.Controllable = false;
				TutorialText.text = "swipe right to air-dash";
				Animator.speed = 1f / Time.timeScale;
				Animator.Play("tutorial@swipeRight");
				break;
			case TutorialCommand.Roll:
				Time.timeScale = 0.001f;
				_runner.Controllable = false;
				TutorialText.text = "swipe down to roll";
				Animator.speed = 1f / Time.timeScale;
				Animator.Play("tutorial@swipedown");
				break;
			default:
				break;
		}
		
		// Also runs for the default case, arming whatever command was passed.
		StartCoroutine("setcommand");
	}
	
	private IEnumerator setcommand()
	{
		yield return new WaitForEndOfFrame();
		// 0.3 * 0.001 scaled seconds is about 0.3 real seconds while time is slowed.
		yield return new WaitForSeconds(.3f * Time.timeScale);
		print("set: " + _tempcommand);
		Command = _tempcommand;
	}
	
	private void listenCommand()
	{
		if (StatePlayer.HandHeld)
		{
			// Comparisons on CharaState depend on its declared order.
			if (Command == TutorialCommand.Jump && !_touchflag &&
				_runner.State > CharaState.Jump && Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					Vector2 delta = Input.GetTouch(0).deltaPosition;
					// An upward move of more than 10 pixels since the last touch update counts as
					// the swipe.
					if (delta.y > 10)
					{
						_touchflag = true;
						Command = TutorialCommand.None;
						_tempcommand = TutorialCommand.None;
						Time.timeScale = 1f;
						
						_runner.jump(_runner.MaxJumpPower);
						
						Animator.Play("tutorial@empty");
					}
				}
			}
			
			if (Command == TutorialCommand.Dash && !_touchflag &&
				_runner.State > CharaState.Roll && Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					Vector2 delta = Input.GetTouch(0).deltaPosition;
					
					// A tap is a touch that ends with under 0.05 pixels of last-update movement.
					if (delta.magnitude < .05f)
					{
						_touchflag = true;
						Command = TutorialCommand.None;
						_tempcommand = TutorialCommand.None;
						Time.timeScale = 1f;
						
						_runner.dash();
						
						Animator.Play("tutorial@empty");
					}
				}
			}
			
			if (Command == TutorialCommand.AirDash && !_touchflag && Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved && _runner.State > CharaState.Fall)
				{
					Vector2 delta = Input.GetTouch(0).deltaPosition;
					if (delta.x > 10)
					{
						_touchflag = true;
						Command = TutorialCommand.None;
						_tempcommand = TutorialCommand.None;
						Time.timeScale = 1f;
						_runner.airDash();
						Animator.Play("tutorial@empty");
					}
				}
			}
			
			if (Command == TutorialCommand.Roll && !_touchflag &&
				_runner.State > CharaState.Roll && Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					Vector2 delta = Input.GetTouch(0).deltaPosition;
					// Downward swipe: more than 10 pixels down since the last touch update.
					if (delta.y < -10)
					{
						_touchflag = true;
						Command = TutorialCommand.None;
						_tempcommand = TutorialCommand.None;
						Time.timeScale = 1f;
						
						_runner.roll();
						
						Animator.Play("tutorial@empty");
						
						// Roll is the only prompt that starts resetcontroller, which later
						// restores control and shows the HUD.
						StartCoroutine("resetcontroller");
					}
				}
			}
		}
		else
		{
			// The keyboard path ignores _touchflag and leaves _tempcommand as it is.
			if (Command == TutorialCommand.Jump && Input.GetKeyDown(KeyCode.W) &&
				_runner.State > CharaState.Jump)
			{
				Command = TutorialCommand.None;
				Time.timeScale = 1f;
				_runner.jump(_runner.MaxJumpPower);
				Animator.Play("tutorial@empty");
			}
			
			if (Command == TutorialCommand.Dash && Input.GetKeyDown(KeyCode.D) &&
				_runner.State > CharaState.Roll)
			{
				Command = TutorialCommand.None;
				Time.timeScale = 1f;
				_runner.dash();
				GameManager.Player.GetComponent<RunnerController>().SFXManager.resumeStepSFX();
				Animator.Play("tutorial@empty");
			}
			
			if (Command == TutorialCommand.AirDash && Input.GetKeyDown(KeyCode.D) &&
				_runner.State > CharaState.Fall)
			{
				Command = TutorialCommand.None;
				Time.timeScale = 1f;
				_runner.airDash();
				Animator.Play("tutorial@empty");
			}
			
			if (Command == TutorialCommand.Roll && Input.GetKeyDown(KeyCode.S))
			{
				Command = TutorialCommand.None;
				// Control returns at once here, as well as later in resetcontroller.
				_runner.Controllable = true;
				Time.timeScale = 1f;
				_runner.roll();
				Animator.Play("tutorial@empty");
				StartCoroutine("resetcontroller");
			}
		}
	}
	
	private void setRenderer(bool val)
	{
		for (int a = 0; a < transform.childCount; a++)
		{
			transform.GetChild(a).renderer.enabled = val;
		}
	}
	
	private IEnumerator resetcontroller()
	{
		yield return new WaitForEndOfFrame();
		// Waits 0.7 seconds at normal time, since timeScale was set to 1 before this started.
		yield return new WaitForSeconds(.7f);
		_runner.Controllable = true;
		
		GameManager.UICamera.UIFrame.WarpDoc.show();
		GameManager.UICamera.UIFrame.Score.show();
		GameManager.UICamera.UIFrame.EnergyBar.show();
		GameManager.UICamera.UIFrame.PauseButton.show();
	}
}
