/*
 * Runs the mystery box screen as a two-tap cycle. The first tap shows a box, preferring a regular
 * one over a super one. The second tap opens it through Game.OpenMysteryBox or OpenSuperMysteryBox
 * and shows the reward: the returned index selects earnedItems[0] for coins, [1] for hoverboards
 * and [2] for head starts. When both box counts are zero, a tap closes the screen and asks
 * GamePlayGUI for the game over popup.
 */
using UnityEngine;

public class MysteryBoxOpen : MonoBehaviour
{
    public GameObject[] mysteryBoxesObject;
    public GameObject[] earnedItems;
    public GameObject mysteryBoxScreen;
    public UILabel tapGuideText;
    public UILabel coinText;
    public UILabel resultText;

    /// <summary>
    /// step 0 means the next tap shows a box and step 1 means it opens one. mysteryType is set at
    /// step 0 so that step 1 opens the same kind of box; mysteryBoxesObject needs two entries,
    /// regular then super.
    /// </summary>
    int step = 0;
    int mysteryType = 0;
    /// <summary>
    /// While true, TapScreen ignores taps.
    /// </summary>
    bool waiting;

    public static MysteryBoxOpen instance;

	// Use this for initialization
    void Awake()
    {
        instance = this;
    }

	void Start ()
    {
        step = 0;
        waiting = false;
	}
	
	// Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so the label follows coin gained from opened boxes.
        coinText.text = Game.coin.ToString();
    }

    /// <summary>
    /// Resets the cycle so the first tap always shows a box rather than opening one.
    /// </summary>
    public void FirstOpen()
    {
        waiting = false;
        step = 0;
        TapScreen();
    }

    public void TapScreen()
    {
        if (waiting == true)
            return;

        // Checked on every tap, so after the last reward is shown the next tap closes the screen.
        if (Game.mysteryboxCount <= 0 && Game.supermysteryboxCount <= 0)
        {
            HideAll();
            mysteryBoxScreen.SetActive(false);
            gameObject.SetActive(false);
            
            if (GamePlayGUI.instance != null)
            {
                GamePlayGUI.instance.ShowGameOverPopup();
            }
                
            return;
        }

        ShowMysteryBox();
    }

    public void ShowMysteryBox()
    {
        if (step == 0) //show the mystery box and select the item type randomly.
        {
            tapGuideText.text = "Tap to open";
            resultText.gameObject.SetActive(false);
            Debug.Log("mysterybox count = " + Game.mysteryboxCount.ToString());
            if (Game.mysteryboxCount > 0)
            {
                mysteryType = 0;
                Debug.Log("mysterybox type = " + mysteryType.ToString());
                mysteryBoxesObject[0].SetActive(true);
                mysteryBoxesObject[1].SetActive(false);
            }
            else
            {
                mysteryType = 1;
                mysteryBoxesObject[0].SetActive(false);
                mysteryBoxesObject[1].SetActive(true);
            }
            step++;
        }
        else if (step == 1)  //shows the item that earned.
        {
            int type = 0;
            int count = 0;
            Debug.Log("mysterybox type = " + mysteryType.ToString());
            if (mysteryType == 0)
            {
                mysteryBoxesObject[0].SetActive(false);
                type = Game.OpenMysteryBox(out count);
                Debug.Log("mysterybox = " + Game.mysteryboxCount.ToString());
            }
            else
            {
                mysteryBoxesObject[1].SetActive(false);
                type = Game.OpenSuperMysteryBox(out count);
            }
            // Every reward object is hidden first so only the one matching type stays visible;
            // earnedItems needs at least three entries.
            for (int i = 0; i < 3; i++)
            {
                earnedItems[i].SetActive(false);
            }
            earnedItems[type].SetActive(true);
            tapGuideText.text = "Tap to continue";
            resultText.gameObject.SetActive(true);
            if (type == 0)
            {
                resultText.text = count.ToString() + " Coins";
            }
            else if (type == 1)
            {
                resultText.text = count.ToString() + "x HoverBoard";
            }
            else
            {
                resultText.text = count.ToString() + " x MegaHeadStart";
            }
            waiting = false;
            step = 0;
        }
    }

    public void HideAll()
    {
        for (int i = 0; i < 3; i++)
        {
            earnedItems[i].SetActive(false);
        }
    }

    public void WaitFunction()
    {
        waiting = false;
    }
}
