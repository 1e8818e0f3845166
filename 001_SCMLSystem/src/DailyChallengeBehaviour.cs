/*
 * Each time it is enabled, fills the daily challenge title and its "current / max" progress from
 * PlayerData, then plays "completed" or "uncompleted" on animator layer 1. A challenge still
 * marked New also raises the daily challenge dialog.
 */
using UnityEngine;

public class DailyChallengeBehaviour : MonoBehaviour
{
	public TextMesh TitleText;
	public TextMesh CountText;
	
	[HideInInspector]
	public Animator Animator;
	
	#region UNITY LIFE CYCLE :
	private void Awake() {
		this.Animator = this.GetComponent<Animator>();
	}
	
	private void OnEnable() {
		this.TitleText.text = PlayerData.DailyChallenge.Description;
		this.CountText.text = "" + PlayerData.DailyChallenge.CurrentValue + " / " + PlayerData.DailyChallenge.MaxValue;
		
		if(PlayerData.DailyChallenge.Status == DailyChallengeStatus.Completed)
			this.Animator.Play("completed", 1);
		else {
			this.Animator.Play("uncompleted", 1);
			// The MainMenuFrame is expected as the first child of the hierarchy's root.
			MainMenuFrame mainmenu = this.transform.root.GetChild(0).GetComponent<MainMenuFrame>();
			if(PlayerData.DailyChallenge.Status == DailyChallengeStatus.New){
				// DialogFlag blocks the other menu buttons while the dialog is open.
				// setMenu(false) and "hide" take the menu and this panel out of view.
				mainmenu.Menu.DialogFlag = true;
				mainmenu.DialogDailyChallenge.gameObject.SetActive(true);
				mainmenu.setMenu(false);
				this.Animator.Play("hide");
			}
		}
	}
	
	private void Update(){
		
	}
	#endregion
}
