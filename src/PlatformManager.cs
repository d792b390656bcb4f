/*
 * Keeps a chain of platforms ahead of the player. Start spawns minNoOfPlatform copies of the first
 * prefab, 0.1 s apart, each placed at the previous platform's "Spwan Point" child, and Update
 * moves the front platform to the end once the player passes it. spawnPoint holds where the next
 * platform goes. Every placement asks BlockManager for a block, and recycled platforms also try to
 * spawn a power-up.
 */
using UnityEngine;
using System.Collections;

public class PlatformManager : MonoBehaviour {
	
	public static PlatformManager instance;
	
	public Vector3 startPos;
	
	public GameObject[] platform;
	internal Vector3 spawnPoint;
	
	public ArrayList platformArrayList;

	public int minNoOfPlatform = 4;
	
	private int Count;

	void Awake () {
		instance = this;
	}

	void Start () {
		platformArrayList = new ArrayList();
		
		spawnPoint = startPos;
		
		StartCoroutine (GenerateInitialPlatforms ());
	}

	void Update () {
		// Recycling waits until the coroutine has built every initial platform, so the list is
		// complete before its front is moved.
		if (platformArrayList.Count < minNoOfPlatform)
			return;

		// Once the player has passed the first platform's end, it moves to the end of the chain.
		GameObject passed = (GameObject)platformArrayList[0];
		if (PlayerScript.instance.transform.position.z > passed.transform.FindChild ("Spwan Point").position.z) {
			platformArrayList.RemoveAt (0);
			platformArrayList.Add (passed);
			RePosition (passed.transform);
		}
	}

	IEnumerator GenerateInitialPlatforms(){
		for (int i=0; i<minNoOfPlatform; i++) {
			Count++;
			
			GameObject newPlatform = (GameObject)Instantiate (platform[0], spawnPoint, Quaternion.identity);

			spawnPoint = newPlatform.transform.FindChild ("Spwan Point").position;
			platformArrayList.Add (newPlatform);
	
			BlockManager.instance.GenerateBlock (newPlatform.transform.position);
			yield return new WaitForSeconds(0.1f);
		}
	}

	internal void RePosition(Transform passedPlatform){
		// The platform moves before its child is read, so the new spawnPoint is the moved
		// platform's far end.
		passedPlatform.position = spawnPoint;
		spawnPoint = passedPlatform.FindChild ("Spwan Point").position;
		
		BlockManager.instance.GenerateBlock (passedPlatform.transform.position);
		
		// PowerUpGenerator ignores this call while a power-up is already marked as on screen.
		PowerUpGenerator.instance.GenerateRandomPower (spawnPoint);
	}
}
