using UnityEngine;
using System.Collections;

public class PPFXCountdownDestruct : MonoBehaviour {

	/// <summary>
	/// Lifetime of the particle system that will be destroyed if doesn't destroyed automatically
	/// </summary>
	public float time;

	/// <summary>
	/// Unity Start Method
	/// </summary>
	void Start () {
		StartCoroutine(StartCountdown());		
	}

	/// <summary>
	/// Counts and destroy the particle system if is necessary
	/// </summary>
	private IEnumerator StartCountdown() {		
		// Destroys after time seconds whatever state the particle system is in.
		yield return new WaitForSeconds(time);
		Destroy(gameObject);		
	}
}
