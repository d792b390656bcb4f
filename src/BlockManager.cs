using UnityEngine;

/// <summary>
/// Fills platforms with blocks of obstacles.
/// </summary>
public class BlockManager : MonoBehaviour {

	public static BlockManager instance;

	public GameObject[] blocks;

	void Awake () {
		instance = this;
	}

	internal void GenerateBlock (Vector3 pos) {
		Instantiate (blocks [Random.Range (0, blocks.Length)], pos, Quaternion.identity);
	}
}
