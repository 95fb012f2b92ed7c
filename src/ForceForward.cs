/*
 * Gives each rigidbody entering the trigger an instant velocity change of strength along negative
 * X, and clears all its constraints when it leaves.
 */
using UnityEngine;

public class ForceForward : MonoBehaviour {

    public float strength = 1.0f;

    void OnTriggerEnter(Collider other) {
        other.attachedRigidbody.AddForce(-Vector3.right * strength, ForceMode.VelocityChange);
    }

    void OnTriggerExit(Collider other) {
        other.attachedRigidbody.constraints = RigidbodyConstraints.None;
    }
}
