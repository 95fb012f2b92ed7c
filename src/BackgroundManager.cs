/*
 * Spawns pooled objects on two tracks at fixed intervals, using two independent timers that
 * advance each frame. When a timer reaches its delay, an object is taken from that track's pool,
 * placed at the track's spawn transform with its rigidbody motion cleared, and activated. The
 * pools are found by scene object name in Awake, so those objects must exist before Update runs.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {

    private PoolingManager cratePooler;
    private PoolingManager trashPooler;
    private float track1Time;
    private float track2Time;

    public Transform track1SpawnTran;
    public Transform track2SpawnTran;
    public float track1SpawnDelay = 4.0f;
    public float track2SpawnDelay = 5.0f;

    void Awake() {
        cratePooler = GameObject.Find("Crate Holder").GetComponent<PoolingManager>();
        trashPooler = GameObject.Find("Trash Holder").GetComponent<PoolingManager>();
    }

    void Update() {
        spawnTrash();
    }

    private void spawnTrash() {

        if (trashTimer(ref track1Time, track1SpawnDelay)) {
            GameObject newTrash = cratePooler.getPooledObj();
            newTrash.transform.position = track1SpawnTran.position;
            newTrash.transform.rotation = track1SpawnTran.rotation;
            // Clearing velocity and spin before activation makes each spawn start at rest,
            // whatever the pooled object did on an earlier use.
            newTrash.GetComponent<Rigidbody>().velocity = Vector3.zero;
            newTrash.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            
            newTrash.SetActive(true);

        }

        if (trashTimer(ref track2Time, track2SpawnDelay)) {
            GameObject newTrash = trashPooler.getPooledObj();
            newTrash.transform.position = track2SpawnTran.position;
            newTrash.transform.rotation = track2SpawnTran.rotation;
            newTrash.GetComponent<Rigidbody>().velocity = Vector3.zero;
            newTrash.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

            newTrash.SetActive(true);

        }
    }

    /// <summary>
    /// Adds frame time to the caller's counter by reference and resets it to zero on firing, so
    /// leftover time is dropped. For example, with a delay of 4 and frames of 0.3 s, the counter
    /// reaches 4.2 on the 14th frame and restarts at 0.
    /// </summary>
    private bool trashTimer(ref float trackTime, float delayTime) {

        trackTime += Time.deltaTime;
        if (delayTime <= trackTime) {
            trackTime = 0;
            return true;
        }
        return false;
    }
}
