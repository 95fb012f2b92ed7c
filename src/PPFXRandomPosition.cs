using UnityEngine;

public class PPFXRandomPosition : MonoBehaviour {

	/// <summary>
	/// Parameter of how strong can be the sin/cant movement
	/// </summary>
	public Vector2 amplitude;

	/// <summary>
	/// Time basis calculation
	/// </summary>
	public Vector2 turbulence;

	/// <summary>
	/// If movement will happen on X axis it must be true
	/// </summary>
	public bool xAxis;

	/// <summary>
	/// If movement will happen on Y axis it must be true
	/// </summary>
	public bool yAxis;

	/// <summary>
	/// Cached transform to be used in LookAt method
	/// </summary>
	Transform target;

	/// <summary>
	/// Internal amplitude calculation
	/// </summary>
	private float amp;

	/// <summary>
	/// Internal turbulence calculation
	/// </summary>
	private float turb;

	/// <summary>
	/// Unity Start Method
	/// </summary>
	void Start () {
		target = transform;

		//Store a random value within the public ranges
		amp = Random.Range(amplitude.x, amplitude.y);
		// Picked once, so each instance keeps its own amplitude and frequency for its whole life.
		turb = Random.Range(turbulence.x, turbulence.y);
	}
	
	/// <summary>
	/// Update method
	/// </summary>
	void Update () {

		//Move on X axis according to sin calculation
		if (xAxis == true) {
			// Translate works in local space and takes amp × sin as a per-frame offset without
			// deltaTime, so the distance covered depends on frame rate.
			transform.Translate (Vector3.right * Mathf.Sin (turb * Time.time) * amp);	
		}		

		//Move on Y axis according to sin calculation
		if (yAxis == true) {
			transform.Translate (Vector3.up * Mathf.Sin (turb * Time.time) * amp);		
		}	

		//NOT RECOMMENDED - Look at the target to be more interactive
		transform.LookAt (target.transform.position);
	}
}
