/*
 * Spawns at most one power-up at a time. GenerateRandomPower places a random prefab in a random
 * lane at the given point, and isPowerOnScreen blocks further spawns until a power's Disable
 * method clears it.
 */
using UnityEngine;

public class PowerUpGenerator : MonoBehaviour {
	public static PowerUpGenerator instance;

	public GameObject[] powerUps;

	internal bool isPowerOnScreen;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
	}

	internal void GenerateRandomPower(Vector3 pos){
		if (isPowerOnScreen)
			return;
		
		isPowerOnScreen = true;
		
		// Integer Random.Range excludes its upper bound, so the lane is 0, 1 or 2.
		pos.x = GameManager.instance.lanePositions [Random.Range (0, 3)];

		Instantiate (powerUps [Random.Range (0, powerUps.Length)], pos, Quaternion.identity);
	}


}
