/*
 * Sets point 1 of the LineRenderer to destTran's position once in Awake, so later moves of
 * destTran are not followed.
 */
using UnityEngine;

public class DrawLaser : MonoBehaviour {

    private LineRenderer lineRenderer;

    public Transform originTran;
    public Transform destTran;
	
    void Awake() {

        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetPosition(1, destTran.position);
    }
}
