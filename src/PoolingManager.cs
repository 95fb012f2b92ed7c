/*
 * Object pool: creates pooledAmount copies of a prefab on Awake and hands out the first inactive
 * one on request, creating more only when willGrow is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolingManager : MonoBehaviour {
	public GameObject pooledObj;
	public int pooledAmount;
	[HideInInspector]
	public List<GameObject> pooledList;
	public bool willGrow;
	public bool setInactiveOnCreation;
	public Transform instantiateLocation;
	public GameObject objectHolder;

	public void Awake(){
		pooledList = new List<GameObject>();
		for (int i = 0; i < pooledAmount; i++) {
			GameObject obj = Instantiate(pooledObj, instantiateLocation.position, Quaternion.identity);
			// worldPositionStays false keeps the instantiate position as a local offset under
			// objectHolder.
			obj.transform.SetParent(objectHolder.transform,false);
			// If left active, pre-made objects are not handed out until something deactivates
			// them.
			if (setInactiveOnCreation)
				obj.SetActive(false);
			pooledList.Add(obj);
		}
	}

	/// <summary>
	/// Linear scan; returns null when every object is active and willGrow is false.
	/// </summary>
	public GameObject getPooledObj() {
		for(int i = 0; i < pooledList.Count; i++){
			if (!pooledList[i].activeInHierarchy)
				return pooledList[i];
		}

		if (willGrow) {
			GameObject obj = Instantiate(pooledObj);
			obj.transform.SetParent(objectHolder.transform,false);
			pooledList.Add (obj);
			return obj;
		}
		return null;
	}
}
