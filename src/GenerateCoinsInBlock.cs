/*
 * Scatters coin rows over a block when it starts. For each slot index in the block's three lane
 * arrays, every lane whose item is Nothing or Barigade gets, with even odds, a row of three pooled
 * coins laid out along z at ground height. Coins come from ObjectPoolingManager's coin pool, so
 * deactivated coins are reused.
 */
using UnityEngine;

public class GenerateCoinsInBlock : MonoBehaviour {

	private BlockScript myBlockScript;

	private ItemType[] leftLaneItem;
	private ItemType[] centerLaneItem;
	private ItemType[] rightLaneItem;

	private int noOfCoinInOneRow = 3;

	// Use this for initialization
	void Start () {
		myBlockScript = GetComponent<BlockScript> ();
		
		leftLaneItem = myBlockScript.leftLaneItem;
		centerLaneItem = myBlockScript.centerLaneItem;
		rightLaneItem = myBlockScript.rightLaneItem;

		GenerateCoins ();
	}
	
	private void GenerateCoins()
	{
		// All three lane arrays are indexed up to the left lane's length, so the other two must be
		// at least as long.
		for(int i=0; i<myBlockScript.leftLaneItem.Length; i ++){
			if(leftLaneItem[i] == ItemType.Nothing || leftLaneItem[i] == ItemType.Barigade){
				GenerateCoins(0, i);
			}
			if(centerLaneItem[i] == ItemType.Nothing || centerLaneItem[i] == ItemType.Barigade){
				GenerateCoins(1, i);
			}
			if(rightLaneItem[i] == ItemType.Nothing || rightLaneItem[i] == ItemType.Barigade){
				GenerateCoins(2, i);
			}
		}
	}
	
	private void GenerateCoins(int laneIndex, int positionIndex)
	{
		// Random.value lies in [0,1], so about half of the eligible slots get no coins.
		if( Random.value < 0.5f ) return;
		
		float xPos = GameManager.instance.lanePositions[laneIndex];
		float yPos = 0;
		float zPos = 0;
		
		for(int i=0; i<noOfCoinInOneRow; i++){
			// Example: a block at z 100, slot 2, trainLength 30 and initialTrainGap 10 puts the
			// first coin at 100+60+10+3 = 173; the next coins step by gapBetweenCoins.
			zPos = this.transform.position.z + (positionIndex* myBlockScript.trainLength) + myBlockScript.initialTrainGap+3f;
			zPos += (i*GameManager.instance.gapBetweenCoins);
			
			GameObject coin = ObjectPoolingManager.instance.coinPool.GetObject();
			
			coin.transform.position = new Vector3 (xPos, yPos, zPos);
			coin.SetActive( true );
		}
	}
}
