using UnityEngine;

/// <summary>
/// Particles of a character object (its children's ParticleSystems), played only where flagged,
/// e.g. on the game-over copy.
/// </summary>
public class SelectiveParticleManager : MonoBehaviour {
	
	public bool ActiveFlag {
		set {
			for(int i = 0; i < transform.childCount; i++) {
				ParticleSystem particle = transform.GetChild(i).particleSystem;
				if(particle == null)
					continue;
				if(value)
					particle.Play();
				else
					particle.Stop();
			}
		}
	}
}
