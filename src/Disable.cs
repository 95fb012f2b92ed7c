/*
 * Moves any object entering this trigger to a holding position read once in Awake and deactivates
 * it, leaving it ready for reuse.
 */
using UnityEngine;

public class Disable : MonoBehaviour {

    public Transform objHolderTran;

    private Vector3 objHolderPos;

    void Awake() {
        objHolderPos = objHolderTran.position;
    }

    public void OnTriggerEnter(Collider other) {
        other.gameObject.transform.position = objHolderPos;
        other.gameObject.SetActive(false);

    }

}
