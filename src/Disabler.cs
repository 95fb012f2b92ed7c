/*
 * On trigger entry, moves the entering object to a holding position, deactivates it, optionally
 * plays the burn sound, and adds one to trashCount. GameManager reads and resets that count.
 */
using UnityEngine;

public class Disabler : MonoBehaviour {

    public Transform objHolderTran;
    public int trashCount;
    public bool playSounds;

    public AudioSource audioSource;
    public AudioClip burnSound;

    
    private Vector3 objHolderPos;

    void Awake() {
        objHolderPos = objHolderTran.position;
    }

    public void OnTriggerEnter(Collider other) {

        // When the collider belongs to a child, the parent is moved and deactivated, so the whole
        // object is removed and not just the one collider.
        if (other.transform.parent) {
            if (playSounds) {
                audioSource.PlayOneShot(burnSound);
            }            
            other.transform.parent.position = objHolderPos;
            other.transform.parent.gameObject.SetActive(false);
            trashCount++;

        }else {
            if (playSounds) {
                audioSource.PlayOneShot(burnSound);
            }            
            other.gameObject.transform.position = objHolderPos;
            other.gameObject.SetActive(false);
            trashCount++;
        }
    }

}
