/*
 * Lays a trail of pooled coins at jetpack height ahead of the player, placing one every 0.01
 * seconds when run as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class UpperCoinsScript : MonoBehaviour
{
    public static UpperCoinsScript instance;

	// Use this for initialization
	void Awake ()
    {
    
        instance = this;
    
    }
	
	
	void Start ()
    {
	    
	}
	
    /// <summary>
    /// Coins start in the player's current lane. Each one sits gapBetweenCoins further along z, so
    /// the first is at player z + 100 + gap. Every tenth coin, the tenth included, switches lanes
    /// through getCoinXPos.
    /// </summary>
    public IEnumerator CreateJetpackCoins()
    {
        int count = 0;
        float xPos = GameManager.instance.lanePositions[PlayerScript.instance.currentLane];
        float zPos = PlayerScript.instance.transform.position.z + 100;
        while (count < GameManager.instance.numberOfUpperCoins)
        {
            count++;
            if (count % 10 == 0)
            {
                xPos = getCoinXPos(xPos);
            }
            float yPos = GameManager.instance.jetPackHeight;
            zPos += GameManager.instance.gapBetweenCoins;
            Vector3 pos = new Vector3(xPos,yPos,zPos);
            GameObject coin = ObjectPoolingManager.instance.coinPool.GetObject();
            coin.transform.position = pos;
            coin.SetActive(true);
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Chooses by the sign of x. Any nonzero x returns lanePositions[1], while x exactly 0 returns
    /// lanePositions[0] or [2] with equal odds, since Random.Range(0, 2) yields 0 or 1.
    /// </summary>
    float getCoinXPos(float pos)
    {
        if (pos < 0)
        {
            return GameManager.instance.lanePositions[1];
        }
        else if (pos > 0)
        {
            return GameManager.instance.lanePositions[1];
        }
        else
        {
            if (Random.Range(0, 2) == 0)
            {
                return GameManager.instance.lanePositions[0];
            }
            else
            {
                return GameManager.instance.lanePositions[2];
            }
        }
    }
}
