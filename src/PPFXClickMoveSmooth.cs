using UnityEngine;
using System.Collections;

public class PPFXClickMoveSmooth : MonoBehaviour {

	/// <summary>
	/// Distance between current position and new one
	/// </summary>
	private float dist;

	/// <summary>
	/// Speed of the movement
	/// </summary>
	public float speed = 5.0f;

	/// <summary>
	/// Tag of the element on wich mouse click will hit
	/// </summary>
	public string tagName = "plane";

	/// <summary>
	/// Control if the coroutine MOVE is active
	/// </summary>
	private bool anim;

	/// <summary>
	/// Distance that will stop the movement
	/// </summary>
	private float radius = 2.0f;

	/// <summary>
	/// Function that will run evry frame
	/// </summary>
	void Update () {

		//Check if mouse is being clicked
		if (Input.GetMouseButtonDown(0)) {

			//Raycast calculation according to camera position and screen point detected
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {

				//Check if position that was clicked is proper
				if(hit.collider.tag == tagName){
					// dist is refreshed on every valid click, but a new target is taken only when
					// no Move is running.
					dist = Vector3.Distance(transform.position, hit.point);	
					// anim stops coroutines from stacking; clicks during a move do not redirect
					// it.
					if (!anim) {
						anim = true; 
						StartCoroutine (Move (hit.point));					
					}					
				}			
			}		
		}

	}

	/// <summary>
	/// Coroutine that will control the movement
	/// </summary>
	private IEnumerator Move(Vector3 _newPos) {

		//Leave only X an Z axis on new position
		_newPos = new Vector3 (_newPos.x, 0.0f, _newPos.z);

		//While has a distance bigger than the radius defined will keep moving towards in a smoothly way
		while (dist > radius) {					
			float step = speed * Time.deltaTime;
			Vector3 velocity = Vector3.zero;
			transform.position = Vector3.SmoothDamp(transform.position, _newPos, ref velocity, step);
			// The loop ends once within radius (2 units), so the object stops short of the point;
			// the target's Y is 0, so any height offset counts in the distance.
			dist = Vector3.Distance(transform.position, _newPos);
			yield return null;
		}
		// Cleared only after arrival, which lets the next click start a move.
		anim = false;
	
	}
}
