using UnityEngine;

/// <summary>
/// Speed trail of the runner (supercharge, warp): plays or stops the ParticleSystem on this object,
/// if it has one.
/// </summary>
public class TrailManager : MonoBehaviour {
	
	public void setEnable (bool val) {
		if(particleSystem == null)
			return;
		if(val)
			particleSystem.Play();
		else
			particleSystem.Stop();
	}
}
