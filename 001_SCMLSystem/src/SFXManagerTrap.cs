/*
 * Plays this object's AudioSource on request, but only while PlayerData.EnableSFX is true.
 */
using UnityEngine;

public class SFXManagerTrap : MonoBehaviour
	{
		private AudioSource _audio;
		
		void Awake() 
		{	
			
			// Cached once in Awake, so playAudio calls made before Awake has run would find no
			// source.
			_audio = GetComponent<AudioSource>();
		
		}	
		public void playAudio()
		{
			if(PlayerData.EnableSFX){
				_audio.Play();
			}
		}	
	}
