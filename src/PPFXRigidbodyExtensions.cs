using UnityEngine;

/// <summary>
/// Overloads sharing Rigidbody.AddExplosionForce's name that push along the offset from the centre,
/// with no falloff.
/// </summary>
public static class PPFXRigidbodyExtensions
{
	public static void AddExplosionForce(this Rigidbody body, float explosionForce, Vector3 explosionRadiusCenter, float explosionRadius){
		body.AddExplosionForce (explosionForce, explosionRadiusCenter, explosionRadius, new Vector3 (0, 0, 0));
	}

	public static void AddExplosionForce(this Rigidbody body, float explosionForce, Vector3 explosionRadiusCenter, float explosionRadius, Vector3 explosionOriginPoint){
		body.AddExplosionForce (explosionForce, explosionRadiusCenter, explosionRadius, explosionOriginPoint, ForceMode.Force);
	}

	public static void AddExplosionForce(this Rigidbody body, float explosionForce, Vector3 explosionRadiusCenter, float explosionRadius, Vector3 explosionOriginPoint, ForceMode mode){
	
		//Detect the distance between the rigidbody element and the explosion center position
		if (Vector3.Distance(body.transform.position, explosionRadiusCenter) <= explosionRadius)
		{
			//Calculate a radial vector from the explosion position to the rigidbody
			var dir = (body.transform.position - (explosionRadiusCenter + explosionOriginPoint));

			//Multiply the direction by the scaled force and add it to the rigidbody
			body.AddForce(dir * (explosionForce / 5.0f), mode);     
		}	
	}
}
