/*
 * Creates one jetpack from the template at Awake and keeps it inactive as a child of this object.
 * setJetpack shows or hides it. While jetpack mode is on, Update makes it follow JetpackPosition
 * every frame.
 */
using UnityEngine;

public class JetpackManager : MonoBehaviour {

	public JetpackBehaviour JetpackTemplate;
	public Transform JetpackPosition;
	
	[HideInInspector]
	public bool JetpackMode;
	[HideInInspector]
	public JetpackBehaviour Jetpack;
	[HideInInspector]
	public bool IsInvulnerable;
	
	private void Awake () {
		JetpackMode = false;
		Jetpack = (JetpackBehaviour)Instantiate(JetpackTemplate, JetpackPosition.position, JetpackPosition.rotation);
		Jetpack.transform.parent = transform;
		Jetpack.gameObject.SetActive(false);
		IsInvulnerable = false;
	}
	
	private void Update () {
		if(JetpackMode && Jetpack != null) {
			Vector3 adjusted = Vector3.zero;
			// A negative x scale means the character is mirrored, so the mount's z angle is
			// negated.
			if(transform.localScale.x < 0f) {
				adjusted = new Vector3(0f, 0f, -JetpackPosition.transform.eulerAngles.z);
			} else {
				adjusted = new Vector3(0f, 0f, JetpackPosition.transform.eulerAngles.z);
			}
			Jetpack.transform.position = JetpackPosition.transform.position;
			Jetpack.transform.eulerAngles = adjusted;
		}
	}
	
	#region Setters and Getters
	
	public void setJetpack (bool value) {
		if(Jetpack != null) {
			if(value) {
				// Detached so the character's scale, including a negative flip, no longer applies,
				// and its scale is reset to one.
				Jetpack.transform.parent = null;
				Jetpack.transform.localScale = Vector3.one;
				// A despawn still pending from the last jetpack would hide this one.
				CancelInvoke("deactivateJetpack");
				Jetpack.Animator.Play("jetpack@spawn");
				Jetpack.gameObject.SetActive(true);
			} else {
				Jetpack.Animator.Play("jetpack@despawn");
				// The 0.9 second delay lets the despawn animation play before deactivateJetpack
				// hides the jetpack and parents it back under this object.
				Invoke("deactivateJetpack", 0.9f);
			}
			IsInvulnerable = false;
			JetpackMode = value;
		}
	}
	
	#endregion
	
	#region Custom Methods
	
	private void deactivateJetpack () {
		Jetpack.transform.parent = transform;
		Jetpack.transform.position = JetpackPosition.transform.position;
		Jetpack.gameObject.SetActive(false);
	}
	
	#endregion
}
