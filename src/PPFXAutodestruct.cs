using UnityEngine;

public class PPFXAutodestruct : MonoBehaviour {

	/// <summary>
	/// Particle system on this object; the object is destroyed once it has finished
	/// </summary>
	private ParticleSystem ps;

	/// <summary>
	/// Unity Start Method
	/// </summary>
	private void Start() {
		ps = GetComponent<ParticleSystem>();
		// Looping systems never finish, so only a non-looping one schedules its own destruction.
		if (ps && !ps.loop){
			// Waits for the emission time plus one particle lifetime, e.g. 2 s + 1 s = 3 s.
			Destroy(gameObject, ps.duration + ps.startLifetime);
		}
	}

	/// <summary>
	/// Set a particle system to destroy on a self ticking clock
	/// </summary>
	/// <param name="_ps">Particle system to destroy</param>
	public void DestroyPSystem(GameObject _ps){
		ParticleSystem psystem = _ps.GetComponent<ParticleSystem>();
		Destroy(_ps, psystem.duration + psystem.startLifetime);
	}
}
