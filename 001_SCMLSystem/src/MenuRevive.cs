using UnityEngine;
using System.Collections;

/// <summary>
/// Shown when the player dies with no revive left: with ReviveCost DNA in hand, a click on it within
/// WaitTime seconds spends the DNA and revives the player at the next spawn point; otherwise, or when
/// the time runs out, it leaves for the game-over screen.
/// </summary>
public class MenuRevive : MonoBehaviour
{
	public int ReviveCost = 1;
	public float WaitTime = 3f;
	
	private bool _waiting;
	
	#region UNITY LIFE CYCLE :
	private void OnMouseUpAsButton(){
		if(this._waiting)
			this.revive();
	}
	#endregion
	
	#region PUBLIC METHOD :
	public void show(){
		if(PlayerData.DNACount >= this.ReviveCost) {
			this._waiting = true;
			
			TextMesh text = this.GetComponent<TextMesh>();
			if(text != null)
				text.text = "Revive for " + this.ReviveCost + " DNA?";
			
			StartCoroutine("countdown");
		}
		else {
			this.gameover();
		}
	}
	#endregion
	
	#region REVIVE :
	private IEnumerator countdown(){
		yield return new WaitForSeconds(this.WaitTime);
		this.gameover();
	}
	
	private void revive(){
		this._waiting = false;
		StopCoroutine("countdown");
		
		PlayerData.DNACount -= this.ReviveCost;
		PlayerData.DNASpent += this.ReviveCost;
		PlayerData.ReviveCount++;
		
		if(PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.ReviveDNA)
			PlayerData.DailyChallenge.addValue(1);
		
		GameManager.UICamera.playClickSFX();
		// The music stopped at this death because no revive was left.
		GameManager.GameCamera.GetComponent<GameSoundManager>().playBGM();
		
		// As CharacterManager.doAutoRevive, without spending a revive.
		GameManager.MapManager.StartCoroutine("reviveplayer");
		
		this.gameObject.SetActive(false);
	}
	
	private void gameover(){
		this._waiting = false;
		GameManager.UICamera.UIFrame.GameoverMenu.show();
		this.gameObject.SetActive(false);
	}
	#endregion
}
