/*
 * Slides the object along negative x each frame at a speed shared by every instance.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour {
    Transform mytransform;
    /// <summary>
    /// Static, so changing it changes the speed of all MoveForward objects at once.
    /// </summary>
    public static float speed = 1;

    private void Awake() {
        mytransform = GetComponent<Transform>();
    }

    private void Update() {
        move();
    }

    private void move() {
        mytransform.position = new Vector3(mytransform.position.x - Time.deltaTime * speed, mytransform.position.y, mytransform.position.z);
    }
}
