/*
 * Switches the robot between animated and ragdoll modes by toggling its animator, capsule
 * collider, rigidbody and eleven limb objects.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour {
	private Animator myAnimator;
	private CapsuleCollider myCapCollider;
	private Rigidbody myRigidbody;

	public GameObject robotLightObj;
	public GameObject[] limbsList = new GameObject[11];

	void Awake(){
		myAnimator = GetComponent<Animator> ();
		myCapCollider = GetComponent<CapsuleCollider> ();
		myRigidbody = GetComponent<Rigidbody> ();
	}

	/// <summary>
	/// Limb 0's state decides the direction. Active limbs mean ragdoll is on, so it is turned off
	/// and the animated body restored. Otherwise ragdoll is turned on and the light is re-parented
	/// to limb 0 so it follows the falling body.
	/// </summary>
	public void SetRagdoll() {
		if (limbsList[0].activeSelf) {
			myAnimator.enabled = true;
			myCapCollider.enabled = true;
			myRigidbody.isKinematic = false;
			// Assumes limbsList holds at least 11 entries.
			for (int i = 0; i < 11; i++) {
				limbsList[i].SetActive(false);
			}
		} else {
			myAnimator.enabled = false;
			myCapCollider.enabled = false;
			myRigidbody.isKinematic = true;
			robotLightObj.transform.parent = limbsList[0].transform;
			for (int i = 0; i < 11; i++) {
				limbsList[i].SetActive(true);
			}
		}
	}
}
