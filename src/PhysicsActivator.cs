/*
 * Turns an object entering this trigger from scripted motion into physics: it enables its
 * rigidbody's simulation and gravity, stops its MoveForward movement and gives it a push.
 */
using UnityEngine;

public class PhysicsActivator : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	public void OnTriggerEnter (Collider other) {

        // Colliders without a rigidbody are ignored.
        if (other.attachedRigidbody) {
            other.attachedRigidbody.isKinematic = false;
            other.attachedRigidbody.useGravity = true;
            if (other.GetComponent<MoveForward>()) {
                other.GetComponent<MoveForward>().enabled = false;
            }
            if (other.GetComponentInParent<MoveForward>()) {
                other.GetComponentInParent<MoveForward>().enabled = false;
            }

            // VelocityChange adds 2.5 units/s along negative x immediately, regardless of mass.
            other.attachedRigidbody.AddForce(-Vector3.right * 2.5f, ForceMode.VelocityChange);
        }
    }
}
