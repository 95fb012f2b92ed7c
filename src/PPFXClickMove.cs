using UnityEngine;

public class PPFXClickMove : MonoBehaviour {

	/// <summary>
	/// Speed of the movement
	/// </summary>
	public float speed = 5.0f;

	/// <summary>
	/// Tag of the element on wich mouse click will hit
	/// </summary>
	public string tagName = "plane";

	/// <summary>
	/// Vector that determines the new position to reach
	/// </summary>
	private Vector3 pos = new Vector3(0,0,0);

	/// <summary>
	/// Initialization
	/// </summary>
	void Start(){
		pos = transform.position;
	}

	/// <summary>
	/// Updates every frame
	/// </summary>
	void Update() {

		//Mouse click detection
		if (Input.GetMouseButtonDown(0)) {

			//Raycast calculation according to camera position and screen point detected
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {

				//Check if position that was clicked is proper
				if(hit.collider.tag == tagName){			
					// Only hits on objects tagged tagName change the target; other clicks keep the
					// current one.
					pos = hit.point;				
				}			
			}		
		}
		// Scaled by frame time so speed is units per second, e.g. 5 × 0.02 s = 0.1 units this
		// frame; MoveTowards never overshoots pos.
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, pos, step);						

	}
	//END of Update
}
