using UnityEngine;

/// <summary>
/// A block of slots, one trainLength apart, in each of the three lanes. On Start it takes every
/// slot's train or barigade from the pools.
/// </summary>
public class BlockScript : MonoBehaviour {

	// All three lane arrays must be the same length.
	public ItemType[] leftLaneItem;
	public ItemType[] centerLaneItem;
	public ItemType[] rightLaneItem;

	public float trainLength = 30f;
	public float initialTrainGap = 60f;

	void Start () {
		ItemType[][] lanes = { leftLaneItem, centerLaneItem, rightLaneItem };
		for (int lane = 0; lane < 3; lane++) {
			for (int i = 0; i < lanes[lane].Length; i++) {
				ObjectPooling pool = GetPool (lanes[lane][i]);
				if (pool == null) continue;

				GameObject item = pool.GetObject ();
				item.transform.position = new Vector3 (GameManager.instance.lanePositions[lane], 0, this.transform.position.z + initialTrainGap + i * trainLength);
				item.SetActive (true);
			}
		}
	}

	private ObjectPooling GetPool (ItemType item) {
		ObjectPoolingManager pools = ObjectPoolingManager.instance;
		if (item == ItemType.Train) {
			ObjectPooling[] trains = { pools.redTrainPool, pools.greenTrainPool, pools.slantTrainPool };
			return trains [Random.Range (0, 3)];
		}
		if (item == ItemType.Barigade) {
			return Random.Range (0, 2) == 0 ? pools.smallBarigadePool : pools.largeBarigadePool;
		}
		return null;
	}
}
