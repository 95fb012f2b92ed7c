using UnityEngine;
using System.Collections;

public class PPFXLightFlare : MonoBehaviour {

	/// <summary>
	/// Cached light that will be fade
	/// </summary>
	public Light li;

	/// <summary>
	/// Time that takes to light fade
	/// </summary>
	public float fadeTime;

	/// <summary>
	/// Internal variable
	/// </summary>
	private float t;	

	/// <summary>
	/// UNITY START METHOD
	/// </summary>
	private void Start () {
		StartCoroutine(Fade());
	}

	/// <summary>
	/// Light fade coroutine
	/// </summary>
	/// <returns>The fade.</returns>
	private IEnumerator Fade(){
		t = 0.0f;		
		while (t < fadeTime) {
			t += Time.deltaTime;
			// Intensity falls linearly from 1 to 0, e.g. 0.5 at t = fadeTime / 2; Lerp clamps, so
			// t passing fadeTime still ends at 0.
			li.intensity = Mathf.Lerp(1.0f,0.0f, t/fadeTime);			
			yield return null;			
		}
	}
}
