/*
 * Resets a pooled trash object: on Awake it records its parts' local poses, on enable it aligns
 * with the spawner and starts moving, and on disable it stops and restores every part to its
 * recorded kinematic rest pose so it can be reused.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrashSetup : MonoBehaviour {
	public List<GameObject> gameObjectList;
	public List<Vector3> startRotList;
	private MoveForward myMoveForward;
	private Transform myTransform;
	private Transform spawnTran;

	private List<Transform> transformList;
	private List<Rigidbody> rigidbodyList;
	private List<Vector3> startPosList;

	void Awake(){
		myMoveForward = GetComponent<MoveForward> ();
		myTransform = transform;
		// Requires a scene object named "Main Trash Spawner".
		spawnTran = GameObject.Find("Main Trash Spawner").GetComponent<Transform>();

		transformList = new List<Transform> ();
		rigidbodyList = new List<Rigidbody> ();
		startPosList = new List<Vector3> ();
		// Replaces any inspector values, so start rotations always come from the parts' current
		// local rotations.
		startRotList = new List<Vector3> ();
		// The four lists share indices with gameObjectList; each entry needs a Rigidbody.
		for (int i = 0; i < gameObjectList.Count; i++) {
			transformList.Add (gameObjectList[i].transform);
			rigidbodyList.Add (gameObjectList[i].GetComponent<Rigidbody> ());
			startPosList.Add (gameObjectList[i].transform.localPosition);
			startRotList.Add (gameObjectList[i].transform.localRotation.eulerAngles);
		}

		// Puts parts into their kinematic, motionless rest state before first use.
		for (int i = 0; i < gameObjectList.Count; i++) {
			transformList[i].localPosition = startPosList[i];
			transformList[i].localRotation = Quaternion.Euler (startRotList[i]);
			rigidbodyList[i].isKinematic = true;
			rigidbodyList[i].velocity = Vector3.zero;
			rigidbodyList[i].angularVelocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Runs on each activation, after Awake for the first one.
	/// </summary>
	void OnEnable(){
		myTransform.rotation = spawnTran.rotation;
		myMoveForward.enabled = true;
	}

	/// <summary>
	/// Undoes any physics the parts picked up while active, so the next activation starts from the
	/// recorded layout.
	/// </summary>
	void OnDisable(){
		myMoveForward.enabled = false;

		for (int i = 0; i < gameObjectList.Count; i++) {
			transformList[i].localPosition = startPosList[i];
			transformList[i].localRotation = Quaternion.Euler (startRotList[i]);
			rigidbodyList[i].isKinematic = true;
			rigidbodyList[i].velocity = Vector3.zero;
			rigidbodyList[i].angularVelocity = Vector3.zero;
		}
	}
}
