/*
 * A pool that only grows. GetObject returns the first inactive pooled object and creates a new
 * child instance only when every pooled object is active. Objects return to the pool by being
 * deactivated, and callers must activate what they get.
 */
using UnityEngine;
using System.Collections;

public class ObjectPooling : MonoBehaviour {
	
	public GameObject objectToPool;
	
	internal ArrayList objectArrayList;

	void Awake () {
		objectArrayList = new ArrayList ();
	}

	internal GameObject GetObject(){
		GameObject obj = null;

		for (int i = 0; i < objectArrayList.Count; i ++) {
			if( !((GameObject)objectArrayList[i]).activeSelf ){
				obj = (GameObject)objectArrayList[i];
				break;
			}
				
		}

		if( obj != null )
			return obj;
		

		obj = (GameObject)Instantiate (objectToPool, Vector3.zero, Quaternion.identity);
		obj.transform.parent = this.transform;

		objectArrayList.Add (obj);

		return obj;
	}
}
