/*
 * Moves the object left in world space and hands it over to physics when it enters a trigger
 * tagged "FallTrigger".
 */
using UnityEngine;

public class Mover : MonoBehaviour {
	private Transform myTransform;
	public int speed = 4;
	public bool move = true;

	void Awake(){
		myTransform = transform;
	}

	void Update(){
		if(move){
			myTransform.Translate(Vector3.left * speed * Time.deltaTime, Space.World);
		}
	}

	void OnTriggerEnter(Collider otherObject){
		if(otherObject.tag == "FallTrigger"){
			// Clearing isKinematic lets gravity and collisions take over from the scripted
			// movement.
			GetComponent<Rigidbody>().isKinematic = false;
			move = true;
		}
	}
}
