/*
 * Gives other scripts the scene's object pools, one per spawnable kind, through instance, which is
 * set in Awake.
 */
using UnityEngine;

public class ObjectPoolingManager : MonoBehaviour {
	
	public static ObjectPoolingManager instance;

	public ObjectPooling coinPool;

	public ObjectPooling redTrainPool;
	public ObjectPooling greenTrainPool;
	public ObjectPooling slantTrainPool;

	public ObjectPooling smallBarigadePool;
	public ObjectPooling largeBarigadePool;

	void Awake () {
		instance = this;
	}

}
