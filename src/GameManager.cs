using UnityEngine;

/// <summary>
/// Holds the run's tuning and moves the game between its states. Other scripts reach it through the
/// static instance.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	// Lane x positions from left to right. The middle lane sits at x = 0.
	public float[] lanePositions = { -2.5f, 0f, 2.5f };
	public float gapBetweenCoins = 4f;
	public float gravity = 80f;
	public float playerStartSpeed = 60f;
	public float playerLeftRightSpeed = 20f;
	// The upward speed of a jump. With this gravity it peaks at about 2 units, over a small barigade.
	public float jumpHeight = 18f;
	public float jetPackHeight = 6f;
	public float headStartHeight = 8f;
	public float speedBoostDueToJetPack = 1.5f;
	public float speedBoostDueToHeadStart = 2f;
	public int numberOfUpperCoins = 50;

	void Awake () {
		instance = this;
	}

	void Start () {
		// The saved game is loaded once the level starts, and the first tap starts the run.
		Game.LoadGameSettings ();
		Game.gameState = Game.GameState.Start;
	}

	internal void StartGame () {
		Game.gameState = Game.GameState.Playing;
		GamePlayGUI.instance.OnGameStart ();
		PlayerAnimationController.instance.PlayRunAnimation ();
	}

	internal void GameIsOver () {
		// A crash can touch two obstacles at once; the run ends only once.
		if (Game.gameState == Game.GameState.GameOver)
			return;
		Game.gameState = Game.GameState.GameOver;
		Game.coin += GamePlayGUI.instance.coinsCollected;
		if (Game.score > Game.bestScore) {
			Game.bestScore = Game.score;
		}
		Game.SaveGameSettings ();
		// The popup waits for the death animation.
		Invoke ("ShowGameOverPopup", 1f);
	}

	void ShowGameOverPopup () {
		GamePlayGUI.instance.ShowGameOverPopup ();
	}
}
