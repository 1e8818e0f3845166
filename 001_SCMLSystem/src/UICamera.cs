/*
 * Registers itself as GameManager.UICamera in Awake, checks a fixed set of achievements and shows
 * notifications for new, unshown ones, then starts the fader. It plays click and cancel sounds
 * through its AudioSource when sound effects are enabled.
 */
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public GameFrame UIFrame;
	public FaderBehaviour Fader;
	public AudioClip ClickSFX;
	public AudioClip CancelSFX;
	private AudioSource _audio;

	private void Awake ()
	{
		GameManager.UICamera = this;
		showMapAchievements ();
		Fader.fadeOut ();
		// _audio is fetched last in Awake, so the sound methods depend on Awake having completed.
		_audio = GetComponent<AudioSource> ();
	}

	private void Update ()
	{
	}

	public void showMapAchievements ()
	{
		for (int i=34; i<=36; i++) {
			// Status is advanced only while it is still below New and the requirement
			// holds.
			if (PlayerData.Achievements [i].Requirement.check () && PlayerData.Achievements [i].Status < AchievementStatus.New) {
				PlayerData.Achievements [i].updateStatus ();
			}
			// A notification appears only for New achievements whose ShowFlag is still unset.
			if (PlayerData.Achievements [i].Status == AchievementStatus.New && !PlayerData.Achievements[i].ShowFlag) {
				UIFrame.Notification.showNotification (i);
			}
		}

		// Achievements 43 and 44 get the same guarded update and notification as the first range.
		for (int i=43; i<=44; i++) {
			if (PlayerData.Achievements [i].Requirement.check () && PlayerData.Achievements [i].Status < AchievementStatus.New) {
				PlayerData.Achievements [i].updateStatus ();
			}
			if (PlayerData.Achievements [i].Status == AchievementStatus.New && !PlayerData.Achievements[i].ShowFlag) {
				UIFrame.Notification.showNotification (i);
			}
		}

		// Achievements 65 and 66 call updateStatus with no requirement check or status guard.
		PlayerData.Achievements [65].updateStatus ();
		if (PlayerData.Achievements [65].Status == AchievementStatus.New && !PlayerData.Achievements[65].ShowFlag) {
			UIFrame.Notification.showNotification (65);
		}

		PlayerData.Achievements [66].updateStatus ();
		if (PlayerData.Achievements [66].Status == AchievementStatus.New && !PlayerData.Achievements[66].ShowFlag) {
			UIFrame.Notification.showNotification (66);
		}
	}
	
	public void playClickSFX ()
	{
		if (PlayerData.EnableSFX) {
			_audio.clip = ClickSFX;
			_audio.Play ();
		}
	}

	public void playCancelSFX ()
	{
		if (PlayerData.EnableSFX) {
			_audio.clip = CancelSFX;
			_audio.Play ();
		}
	}
}
