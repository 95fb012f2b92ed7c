using UnityEngine;
using System.Collections;

public class PPFXPhysicForce : MonoBehaviour {

	/// <summary>
	/// Cached array containing all the objects that can be exploded
	/// </summary>
	private Collider[] colliders;

	/// <summary>
	/// Size of the explosion
	/// </summary>
	public float radius = 10.0f;

	/// <summary>
	/// Velocity of the objects' movement
	/// </summary>
	public float force = 10.0f;

	/// <summary>
	/// Time that the explosion takes to react
	/// </summary>
	public float delay = 0.2f;

	/// <summary>
	/// UNITY START METHOD
	/// </summary>
	void Start () {

		//Get number of objects, acording to radius size
		colliders = Physics.OverlapSphere (transform.position, radius);

		//Explode all the objects
		StartCoroutine(Explode());
	}

	/// <summary>
	/// Explode the rigid bodies of the objects.
	/// </summary>
	private IEnumerator Explode(){
		// Colliders were gathered in Start, before this wait; objects entering the sphere during
		// the delay are not pushed.
		yield return new WaitForSeconds(delay);
		for (int i = 0; i < colliders.Length; i++) {
			Rigidbody _rb = colliders[i].GetComponent<Rigidbody>();

			//Check if rigid body exists as a component
			if(_rb != null){
				// A Vector3 fourth argument selects the PPFXRigidbodyExtensions overload; each
				// offset axis is an integer from -3 to 2.
				_rb.AddExplosionForce(force, transform.position, radius, new Vector3 (Random.Range (-3, 3), Random.Range (-3, 3), Random.Range (-3, 3)), ForceMode.Impulse);
			}
		}		
		yield return null;
	}
}
