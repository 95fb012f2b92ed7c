/*
 * Spawns spawnTotal obstacles from several pools at a timed interval, picking each type from a
 * random roll against threshold fields, then disables itself until enabled again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour {
	public List<PoolingManager> pooledList;
	public Transform spawnTran;
	public float spawnDelay;
	public int spawnCount;
	public int spawnTotal = 10;
	public int box1 = 4;
	public int box2;
	public int box3 = 10;
	public int spike = 7;
	public int lastItemNum;

	private float spawnTime;

	void Awake(){
		// Starts idle; spawning only begins once the component is enabled.
		enabled = false;
	}

	void Update(){
		if (spawnCount < spawnTotal) {
			if (spawnTimer()) {
				spawnObject ();
			}
		} else {
			levelComplete ();
		}
	}

	/// <summary>
	/// Rolls a type and spawns it; the chosen pool index is remembered in lastItemNum for the next
	/// call.
	/// </summary>
	void spawnObject(){
		GameObject obj;
		int lastItemDiff = 0;
		int itemNum;

		do {
			// Casting truncates, so randomNum is an integer from 1 to 10.
			int randomNum = (int)Random.Range (1F, 10.99F);

			// With the defaults, 7–10 gives pool 0 (lowered 0.122), 4–6 gives pool 1, and, since
			// box2 is 0, 1–3 gives pool 2.
			if (randomNum >= spike) {
				obj = pooledList [0].getPooledObj ();
				obj.transform.position = new Vector3 (spawnTran.position.x, spawnTran.position.y - 0.122F, spawnTran.position.z);
				lastItemDiff = 0 - lastItemNum;
				itemNum = 0;

			} else if (randomNum >= box1) {
				obj = pooledList [1].getPooledObj ();
				obj.transform.position = spawnTran.position;
				lastItemDiff = 1 - lastItemNum;
				itemNum = 1;

			} else if (randomNum >= box2) {
				obj = pooledList [2].getPooledObj ();
				obj.transform.position = spawnTran.position;
				lastItemDiff = 2 - lastItemNum;
				itemNum = 2;

			} else if (randomNum >= box3) {
				obj = pooledList [3].getPooledObj ();
				obj.transform.position = spawnTran.position;
				lastItemDiff = 3 - lastItemNum;
				itemNum = 3;

			} else {
				obj = pooledList[4].getPooledObj();
				obj.transform.position = new Vector3(spawnTran.position.x, spawnTran.position.y + 0.8F, spawnTran.position.z);
				lastItemDiff = 0 - lastItemNum;
				itemNum = 0;

			}
		} while (lastItemDiff > 2);
		lastItemNum = itemNum;

		obj.SetActive (true);
		spawnCount++;
	}

	/// <summary>
	/// Returns true once per spawnDelay; time past the threshold is dropped when the timer resets
	/// to 0.
	/// </summary>
	bool spawnTimer(){
		spawnTime += Time.deltaTime;
		if (spawnTime >= spawnDelay) {
			spawnTime = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resetting the count lets the next enable run a full new wave.
	/// </summary>
	void levelComplete(){
		spawnCount = 0;
		enabled = false;
	}
}
