/*
 * Displays PlayerData.CurrentLevel, written in Awake and refreshed every frame.
 */
using UnityEngine;

public class LevelMenuBehaviour : MonoBehaviour
{
	public TextMesh LevelText;
	
	private void Awake() {

		this.LevelText.text = "" + PlayerData.CurrentLevel;
	}
	
	private void Update(){
		this.LevelText.text = "" + PlayerData.CurrentLevel;
	}
}
