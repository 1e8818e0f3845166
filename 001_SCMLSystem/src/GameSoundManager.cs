/*
 * Plays background music and effects through three assigned audio sources, each gated by
 * PlayerData's sound toggles; music starts on Start.
 */
using UnityEngine;

public class GameSoundManager : MonoBehaviour {

	public AudioSource BGM;
	public AudioSource BioSound;
	public AudioSource ItemSound;

	// Use this for initialization
	void Start () {
		playBGM();
	}
	
	public void playBGM(){
		if(PlayerData.EnableBGM){
			BGM.Play();
		}
	}

	public void pauseBGM(){
		BGM.Pause();
	}

	public void stopBGM(){
		BGM.Stop();
	}

	public void playBiogelSFX(){
		if(PlayerData.EnableSFX){
			// PlayOneShot lets repeated effects overlap rather than restart the clip.
			BioSound.PlayOneShot(BioSound.clip);
		}
	}

	public void playItemSFX(){
		if(PlayerData.EnableSFX){
			ItemSound.PlayOneShot(ItemSound.clip);
		}
	}
}
