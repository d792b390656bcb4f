/*
 * Drives the in-run HUD. FixedUpdate turns the player's forward distance into score, scaled by
 * PlayerScript.currentRate, and writes it to Game.score and the score label, while coin pickups
 * raise a separate counter. Start hides every panel except tapToStart, and OnGameStart reveals the
 * run HUD and offers a head start for ten seconds when one is owned. At game over, the mystery box
 * UI comes before the game-over dialog while any box is held. Pause sets timeScale to zero; resume
 * restores it but sets the state back to Playing only after a 0.1 s invoke.
 */
using UnityEngine;

public class GamePlayGUI : MonoBehaviour {
	
	public float prevZ;
	/// <summary>
	/// Set in Awake; other scripts reach the HUD through this single reference, so a second
	/// GamePlayGUI would replace it.
	/// </summary>
	public static GamePlayGUI instance;
	/// <summary>
	/// Running total in whole points, reset in Start and kept at or above zero by FixedUpdate.
	/// </summary>
	internal int score;
	public int coinsCollected;
	
	public GameObject HighScoreObject;
	public UILabel HighScoreLabel;
	
	public GameObject ScoreObject;
	public UILabel ScoreLabel;
	
	public GameObject CoinCollectObj;
	public UILabel CoinCollectLabel;
		
	public GameObject MultiplierObj;
	public UILabel MultiplierLabel;

	public GameObject pauseButton;
	public GameObject resumeButton;
	public GameObject headstartObject;
	public GameObject gameoverDialog;
	public UILabel scoreLabelGameOver;
	public GameObject pauseDialog;
	public GameObject tapToStart;
	public GameObject mysteryBoxDialog;
	public GameObject mysteryBoxUI;
	
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		
		score = 0;
		MultiplierObj.gameObject.SetActive(false);
		pauseButton.gameObject.SetActive (false);
		CoinCollectObj.gameObject.SetActive (false);
		HighScoreObject.gameObject.SetActive (false);
		ScoreObject.gameObject.SetActive (false);
		headstartObject.gameObject.SetActive (false);
		pauseDialog.SetActive (false);
		gameoverDialog.SetActive (false);
		mysteryBoxDialog.SetActive (false);
		mysteryBoxUI.SetActive(false);

	}

	/// <summary>
	/// Called by PlayerCollisionDetector for each coin trigger; the label shows the raw count,
	/// unaffected by multipliers.
	/// </summary>
	internal void OnCoinCollected(){
		this.coinsCollected ++;
		this.CoinCollectLabel.text = this.coinsCollected.ToString();
	}
	
	void FixedUpdate () {

		
		// This is the forward distance not yet counted, in whole units. prevZ trails the player by
		// 2 units plus the part of a unit not yet counted, so the 2f offsets cancel. For example, if
		// z goes from 10.0 to 13.6 and prevZ is 8.0, then s = (int)(13.6 - 8.0 - 2) = 3 and prevZ
		// becomes 11.0, keeping the 0.6.
		int s = (int)(PlayerScript.instance.transform.position.z - this.prevZ - 2f);

		// If the player's z falls below prevZ + 2, s is 0, so no score is taken and prevZ stays
		// where it is.
		s = Mathf.Max(0, s);

		// currentRate is the sum of the active multipliers, and at 0 distance counts once.
		// Example: 3 units at rate 7 adds 21.
		if( PlayerScript.instance.currentRate > 0){
			this.score += s *  PlayerScript.instance.currentRate;
		}else{
			this.score += s;
		}

		this.score = Mathf.Max(0, this.score);


		Game.score = this.score;
		// Pads to eight digits, so 1234 shows as 00001234; larger values just widen the text.
		this.ScoreLabel.text = string.Format("{0:00000000}", this.score);
		
		this.prevZ += s;
		
		// The badge shows only for rates above 1; with only the shown 2x and 5x power-ups that
		// means 2, 5 or 7.
		if( PlayerScript.instance.currentRate > 1){
			MultiplierObj.gameObject.SetActive(true);
			this.MultiplierLabel.text = "X " + (PlayerScript.instance.currentRate).ToString();
		}else{
			MultiplierObj.gameObject.SetActive(false);
		}
	}
	
	internal void OnGameStart()
	{
		tapToStart.gameObject.SetActive (false);
		MultiplierObj.gameObject.SetActive(false);
		pauseButton.gameObject.SetActive (true);
		CoinCollectObj.gameObject.SetActive (true);
		HighScoreObject.gameObject.SetActive (true);
		this.HighScoreLabel.text = Game.bestScore.ToString ();
		ScoreObject.gameObject.SetActive (true);

		// DisableHeadStartButton hides the offer again after 10 s, and OnUseMegaHeadStart hides it
		// at once when pressed.
		if (Game.headStartCount >= 1) {
			headstartObject.gameObject.SetActive (true);
			Invoke ("DisableHeadStartButton", 10f);
		} else {
			headstartObject.gameObject.SetActive (false); 
		}

		tapToStart.gameObject.SetActive (false);
		
	}

	internal void DisableHeadStartButton()
	{
		headstartObject.gameObject.SetActive (false);
	}

	internal void RestartButtonClicked()
	{
		print ("Restart");
		Application.LoadLevel (Application.loadedLevel);
	}

	internal void ShowGameOverPopup()
	{

		// Holding any mystery or super mystery box diverts to the box UI; the game-over dialog and
		// full-screen ad appear only when neither count is above zero.
		if (Game.supermysteryboxCount > 0 || Game.mysteryboxCount > 0) {
			ShowMysteryUI();
		} else {
			gameoverDialog.SetActive (true);
			scoreLabelGameOver.text = this.score.ToString ();
			pauseButton.gameObject.SetActive (false);
			pauseDialog.gameObject.SetActive (false);
			MultiplierObj.gameObject.SetActive (false);
			CoinCollectObj.gameObject.SetActive (true);
			HighScoreObject.gameObject.SetActive (true);
			HighScoreLabel.text = Game.bestScore.ToString ();
			ScoreObject.gameObject.SetActive (true);

			Singleton<AdManager>.Instance.ShowFullScreenAds ();
		}
	}
	
	public void ShowMysteryUI(){
		mysteryBoxUI.SetActive (true);
		mysteryBoxDialog.SetActive (true);
		// MysteryBoxOpen.FirstOpen is run 0.1 s later, after both box objects have been activated.
		Invoke ("ShowMysteryUIScript", 0.1f);
	}
	
	public void HideMysteryUI(){
		mysteryBoxDialog.SetActive (false);
		mysteryBoxUI.SetActive (false);
	}

	public void ShowMysteryUIScript(){
		MysteryBoxOpen.instance.FirstOpen ();
	}

	/// <summary>
	/// The button is hidden before the count check, so a press with none owned still dismisses it;
	/// the count is saved before the power starts.
	/// </summary>
	public void OnUseMegaHeadStart() {
		headstartObject.gameObject.SetActive (false);

		if (Game.headStartCount >= 1) {
			Game.headStartCount--;
			Game.SaveGameSettings ();
			PlayerPowerManager.instance.EnableHeadStart ();
		}
	}
	
	/// <summary>
	/// Reached from PlayerScript.DoubleClicked; the decremented count is saved before the board is
	/// enabled.
	/// </summary>
	public void OnUseHoverboard(){
		if (Game.hoverBoardCount >= 1) {
			Game.hoverBoardCount--;
			Game.SaveGameSettings ();
			PlayerPowerManager.instance.EnableHoverboard ();
		}
	}

	public void OnMainMenu()
	{
		Debug.Log ("Restart");
		// timeScale is a global that a pause may have left at 0, so it is reset before the scene
		// loads.
		Time.timeScale = 1.0f;
		Application.LoadLevel ("Main Menu");
	}
	
	public void OnReply()
	{
		Debug.Log ("Restart");
		Time.timeScale = 1.0f;
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Setting the state to Pause stops PlayerScript.Update and PlayerAnimationController from
	/// acting, and timeScale 0 also freezes pending Invokes.
	/// </summary>
	public void OnPause()
	{
		pauseButton.SetActive (false);
		pauseDialog.SetActive (true);
		Game.gameState = Game.GameState.Pause;
		Time.timeScale = 0.0f;
	}
	
	public void OnResume()
	{
		pauseButton.SetActive (true);
		pauseDialog.SetActive (false);
		Time.timeScale = 1.0f;
		// Time runs again at once, but the Playing state returns only 0.1 s later through
		// ResumeGame.
		Invoke ("ResumeGame", 0.1f);
	}

	public void ResumeGame(){
		Game.gameState = Game.GameState.Playing;
	}
}
