/*
 * Drives each job of the game on a fresh level: the Play constructor clears the saved prefs,
 * zeroes Game's progress and reloads a level whose blocks hold no trains or barigades. Input goes
 * in as typed lines: "down x y" and "up x y" make taps and swipes, "wait s" lets time pass, "click
 * Object Method" presses a button and "key" sends a key. Each test then reads Game's statics, the
 * current GUI, the player and the pools. Place and PowerUp put things a set distance ahead of the
 * player, so a collision lands at a known moment.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, played through the level with typed input, then its branches.</summary>
public class JobTests : Play {
	/// <summary>
	/// True only while Game.gameState is Playing; any other state reads false.
	/// </summary>
	static bool Playing { get { return Game.gameState == Game.GameState.Playing; } }

	static IEnumerable<GameObject> Shown (string tag) {
		// Checks activeInHierarchy, so pooled objects waiting inactive in their pool are not
		// counted.
		return GameObject.scene.Where (o => o.tag == tag && o.activeInHierarchy);
	}

	[Fact]
	public void FirstTapStartsTheRunAndShowsTheBestScore () {
		// Set after the constructor's level load, so a label showing "77" must be filled in at or
		// after this point.
		Game.bestScore = 77;
		Run ("wait 0.1");
		Assert.True (Gui.tapToStart.activeSelf);
		Assert.False (Gui.ScoreObject.activeSelf);

		// StartRun is a tap at 100,300 with no movement, then a 0.4 s wait.
		StartRun ();
		Assert.True (Playing);
		Assert.False (Gui.tapToStart.activeSelf);
		Assert.True (Gui.ScoreObject.activeSelf);
		Assert.Equal ("77", Gui.HighScoreLabel.text);
	}

	[Fact]
	public void RunningForwardCountsTheScore () {
		StartRun ();
		float z = Player.transform.position.z;
		Run ("wait 0.5");
		// Covering more than 20 units in 0.5 s means running faster than 40 units a second.
		Assert.True (Player.transform.position.z > z + 20);
		// Each whole unit counts, less the 2 units the count trails by and the last step's move.
		Assert.InRange (Gui.score, (int)Player.transform.position.z - 4, (int)Player.transform.position.z - 2);
		// The label pads to eight digits, so a score of 42 reads "00000042".
		Assert.Equal (Gui.score.ToString ("00000000"), Gui.ScoreLabel.text);
	}

	[Fact]
	public void SwipesChangeLaneWithinTheEdges () {
		StartRun ();
		// A 100 px move to the right shifts one lane right, from the centre lane 1 at x 0 to lane
		// 2 at x 2.5.
		Run ("down 100 300", "up 200 300", "wait 0.4");
		Assert.Equal (2, Player.currentLane);
		Assert.Equal (2.5f, Player.transform.position.x);

		// Lane 2 is the right edge, so another right swipe leaves the lane as it is.
		Run ("down 100 300", "up 200 300", "wait 0.4");
		Assert.Equal (2, Player.currentLane);
		// A move of 10 px left and 10 px up changes nothing.
		Run ("down 200 300", "up 190 290", "wait 0.4");
		Assert.Equal (2, Player.currentLane);

		Run ("down 200 300", "up 100 300", "wait 0.4");
		Assert.Equal (1, Player.currentLane);
		Assert.Equal (0f, Player.transform.position.x);
	}

	[Fact]
	public void ATrainAlongsideUndoesTheLaneChange () {
		StartRun ();
		// Lane 0 at dz -10 puts the train beside the player and a little behind, so the left swipe
		// is undone instead of ending the run.
		Place (Pools.greenTrainPool, -10, 0);
		Run ("down 200 300", "up 100 300", "wait 0.4");
		Assert.Equal (1, Player.currentLane);
		Assert.Equal (0f, Player.transform.position.x);
		Assert.True (Playing);
	}

	[Fact]
	public void ASwipeUpJumpsOverASmallBarigade () {
		StartRun ();
		GameObject barigade = Place (Pools.smallBarigadePool, 15);
		// The touch rises from y 300 to 400, which counts as a swipe up.
		Run ("down 100 300", "up 100 400", "wait 0.1");
		Assert.True (Player.transform.position.y > 1);
		Assert.Equal ("Jump", Animation);

		// After 0.7 s in all the player is past the barigade and back at y 0.
		Run ("wait 0.6");
		Assert.True (Playing);
		Assert.True (Player.transform.position.z > barigade.transform.position.z);
		Assert.Equal (0f, Player.transform.position.y);
	}

	[Fact]
	public void ASwipeDownRollsDropsFastAndEndsAJetpackWhereAllowed () {
		StartRun ();
		// The touch falls from y 400 to 300, which counts as a swipe down.
		Run ("down 100 400", "up 100 300", "wait 0.1");
		Assert.True (Player.isRolling);
		Assert.Equal ("Roll", Animation);
		Run ("wait 0.7");
		Assert.False (Player.isRolling);
		// This move is 60 px across and 80 px down and still counts as a roll.
		Run ("down 160 400", "up 100 320", "wait 0.1");
		Assert.True (Player.isRolling);
		Run ("wait 0.7");

		// A swipe down 0.3 s into a jump has the player on the ground 0.06 s later.
		Run ("down 100 300", "up 100 400", "wait 0.3", "down 100 400", "up 100 300", "wait 0.06");
		Assert.Equal (0f, Player.transform.position.y);

		// A swipe down also ends the jetpack in this state.
		PlayerPowerManager.instance.EnableJetPack ();
		Run ("wait 0.4", "down 100 400", "up 100 300", "wait 0.1");
		Assert.False (PlayerPowerManager.instance.isJetpackEnabled);
	}

	[Fact]
	public void ADoubleTapRidesAnOwnedHoverboardFor30Seconds () {
		Game.hoverBoardCount = 2;
		StartRun ();
		// Two taps within 0.1 s make a double tap, which spends one of the two owned boards.
		Run ("down 100 300", "up 100 300", "down 100 300", "up 100 300", "wait 0.1");
		Assert.True (Player.hoverboardObject.activeSelf);
		Assert.Equal (1, Game.hoverBoardCount);
		Assert.Equal ("H_Run", Animation);

		// The board is still on at 29.5 s and off by 30 s.
		Run ("wait 29.5");
		Assert.True (PlayerPowerManager.instance.isHoverboardEnabled);
		Run ("wait 0.5");
		Assert.False (PlayerPowerManager.instance.isHoverboardEnabled);
	}

	[Fact]
	public void AHoverboardARollOrAJetpackSavesTheRun () {
		Game.hoverBoardCount = 1;
		StartRun ();
		Run ("down 100 300", "up 100 300", "down 100 300", "up 100 300", "wait 0.1");
		// The train is 10 ahead while the board is on: the run goes on, the train is put away and
		// the board is spent.
		GameObject train = Place (Pools.redTrainPool, 10);
		Run ("wait 0.4");
		Assert.True (Playing);
		Assert.False (train.activeSelf);
		Assert.False (PlayerPowerManager.instance.isHoverboardEnabled);

		Place (Pools.largeBarigadePool, 15);
		// The large barigade is 15 ahead, and rolling gets under it.
		Run ("down 100 400", "up 100 300", "wait 0.4");
		Assert.True (Playing);

		// The jetpack is picked up 2 ahead, so the player is flying when the slant train 4 ahead
		// arrives; the train stays active and the run goes on.
		PowerUp ("JatPackPower", 2);
		train = Place (Pools.slantTrainPool, 4);
		Run ("wait 0.4");
		Assert.True (Playing);
		Assert.True (train.activeSelf);
	}

	[Fact]
	public void PlatformsAreLaidWithBlocksOfTrainsBarigadesAndCoins () {
		// Loads directly instead of through Restart, so the blocks keep their trains, barigades
		// and coins.
		Level.Load ();
		Run ("wait 0.5");
		IEnumerable<float> platforms = PlatformManager.instance.platformArrayList.Cast<GameObject> ().Select (p => p.transform.position.z);
		// Four platforms, laid 180 units apart from z 0.
		Assert.Equal (new[] { 0f, 180f, 360f, 540f }, platforms);
		Assert.NotEmpty (Shown ("Train"));
		Assert.NotEmpty (Shown ("SmallBarigade").Concat (Shown ("LargeBarigade")));
		Assert.NotEmpty (Shown ("Coin"));
		Assert.All (Shown ("Coin"), coin => Assert.Contains (coin.transform.position.x, GameManager.instance.lanePositions));
	}

	[Fact]
	public void PassedPlatformsMoveAheadWithAPowerUp () {
		StartRun ();
		// Thirteen seconds take the player past 720 units, the end of all four platforms as first
		// laid.
		Run ("wait 13");
		float z = Player.transform.position.z;
		Assert.True (z > 4 * 180);
		Assert.Contains (PlatformManager.instance.platformArrayList.Cast<GameObject> (), p => p.transform.position.z > z);
		Assert.Contains (GameObject.scene, o => o.name.StartsWith ("PowerUp ") && o.activeInHierarchy && o.transform.position.z > z);
	}

	[Fact]
	public void RunningIntoACoinCountsItAndReturnsItToThePool () {
		StartRun ();
		// The coin is 5 ahead, so it is reached within the 0.2 s wait.
		GameObject coin = Place (Pools.coinPool, 5);
		Run ("wait 0.2");
		Assert.False (coin.activeSelf);
		Assert.Equal (1, Gui.coinsCollected);
		Assert.Equal ("1", Gui.CoinCollectLabel.text);
		// The pool hands back this same coin next, which shows the pickup deactivated it and left
		// it in the pool.
		Assert.Same (coin, Pools.coinPool.GetObject ());
	}

	[Fact]
	public void ATrainOrABarigadeEndsTheRunWithADeathAnimation () {
		StartRun ();
		Place (Pools.redTrainPool, 10);
		Run ("wait 0.3");
		Assert.Equal (Game.GameState.GameOver, Game.gameState);
		Assert.Equal ("DeathTwo", Animation);

		// Reloads the level so the second crash starts from a new run.
		Restart ();
		StartRun ();
		Place (Pools.smallBarigadePool, 10);
		Run ("wait 0.3");
		Assert.Equal (Game.GameState.GameOver, Game.gameState);
		Assert.Equal ("DeathOne", Animation);
	}

	[Fact]
	public void PowerUpsComeOneAtATimeAndLastSevenSecondsAtRankZero () {
		// Both are far ahead and the calls come before any run, yet only one power-up ends up
		// active.
		PowerUpGenerator.instance.GenerateRandomPower (new Vector3 (0, 0, 5000));
		PowerUpGenerator.instance.GenerateRandomPower (new Vector3 (0, 0, 6000));
		Assert.Single (GameObject.scene, o => o.name.StartsWith ("PowerUp ") && o.activeInHierarchy);

		StartRun ();
		PowerUp ("MagnetPower", 5);
		PowerUp ("SuperSneak", 8);
		Run ("wait 0.3");
		Assert.True (Player.magnetObject.activeSelf);
		Assert.True (Player.sneakersL.activeSelf && Player.sneakersR.activeSelf);
		// "RunMegnet" is the clip name as it stands.
		Assert.Equal ("RunMegnet", Animation);

		PowerUp ("JatPackPower", 3);
		Run ("wait 1");
		Assert.Equal ("Flying", Animation);
		// Flying holds the player at GameManager's jetPackHeight, and coins appear at that height
		// to collect.
		Assert.Equal (GameManager.instance.jetPackHeight, Player.transform.position.y);
		Assert.Contains (Shown ("Coin"), coin => coin.transform.position.y == GameManager.instance.jetPackHeight);
		Run ("wait 2");
		Assert.True (Gui.coinsCollected > 0);

		// At rank zero each lasts 7 s: 1 + 2 + 4.5 = 7.5 s after the jetpack pickup, and longer
		// after the magnet and sneakers, all three are over.
		Run ("wait 4.5");
		Assert.False (PlayerPowerManager.instance.isJetpackEnabled);
		Assert.False (Player.magnetObject.activeSelf);
		Assert.False (Player.sneakersL.activeSelf);
	}

	[Fact]
	public void MultipliersAddUpAndEachEndsOnItsOwnTime () {
		// Rank 1 makes the 5x last 12 s, against 7 s for the 2x at rank 0.
		Game.multiplier5XRank = 1;
		StartRun ();
		PowerUp ("2xScores", 5);
		PowerUp ("5xScores", 8);
		Run ("wait 0.5");
		PowerUp ("2xScores", 5);
		PowerUp ("5xScores", 8);
		Run ("wait 0.5");
		// A second pickup of each kind does not stack: 2 + 5 gives "X 7".
		Assert.Equal ("X 7", Gui.MultiplierLabel.text);
		int score = Gui.score;
		// A step of 1.2 units counts one whole unit or two, each 7 times.
		Run ("wait 0.02");
		Assert.Contains (Gui.score - score, new[] { 7, 14 });

		// About 7.5 s after the second pickups the 2x has ended, leaving 5; about 12.5 s after,
		// the 5x at 12 s has ended as well.
		Run ("wait 7");
		Assert.Equal (5, Player.currentRate);
		Run ("wait 5");
		Assert.Equal (0, Player.currentRate);
		Assert.False (Gui.MultiplierObj.activeSelf);
	}

	[Fact]
	public void AMysteryBoxIsShownAtGameOverAndOpenedOnATap () {
		StartRun ();
		// Picking up the box adds one to Game.mysteryboxCount.
		PowerUp ("MysteryBox", 5);
		Run ("wait 0.2");
		Assert.Equal (1, Game.mysteryboxCount);

		Place (Pools.redTrainPool, 10);
		// At game over an owned box shows its dialog in place of the game over dialog.
		Run ("wait 1.5");
		Assert.True (Gui.mysteryBoxDialog.activeSelf);
		Assert.False (Gui.gameoverDialog.activeSelf);
		Assert.Equal ("Tap to open", MysteryBoxOpen.instance.tapGuideText.text);

		// Sums the three kinds a box can give, so any single reward raises the total.
		int rewards = Game.coin + Game.hoverBoardCount + Game.headStartCount;
		// The first tap opens the box: the count drops to 0, a reward is added and exactly one
		// earned item is shown.
		Run ("click MysteryBox TapScreen");
		Assert.Equal (0, Game.mysteryboxCount);
		Assert.True (Game.coin + Game.hoverBoardCount + Game.headStartCount > rewards);
		Assert.Equal ("Tap to continue", MysteryBoxOpen.instance.tapGuideText.text);
		Assert.Single (MysteryBoxOpen.instance.earnedItems, item => item.activeSelf);

		// The second tap closes the box UI and brings up the game over dialog.
		Run ("click MysteryBox TapScreen");
		Assert.False (Gui.mysteryBoxUI.activeSelf);
		Assert.True (Gui.gameoverDialog.activeSelf);
	}

	[Fact]
	public void TheHeadStartButtonFliesThePlayerAheadForTenSeconds () {
		Game.headStartCount = 1;
		StartRun ();
		Assert.True (Gui.headstartObject.activeSelf);
		// The click spends the single head start and lifts the player to GameManager's
		// headStartHeight.
		Run ("click GUI OnUseMegaHeadStart", "wait 1");
		Assert.Equal (0, Game.headStartCount);
		Assert.False (Gui.headstartObject.activeSelf);
		Assert.Equal (GameManager.instance.headStartHeight, Player.transform.position.y);

		// 1 + 8.9 = 9.9 s after the click it is still on; by 10.1 s it is off.
		Run ("wait 8.9");
		Assert.True (PlayerPowerManager.instance.isHeadStartEnabled);
		Run ("wait 0.2");
		Assert.False (PlayerPowerManager.instance.isHeadStartEnabled);
	}

	[Fact]
	public void TheHeadStartButtonNeedsAHeadStartAndGoesAfterTenSeconds () {
		StartRun ();
		// With no head start owned, the button is hidden.
		Assert.False (Gui.headstartObject.activeSelf);

		// Set between runs, and the level is reloaded so the next run sees it.
		Game.headStartCount = 1;
		Restart ();
		StartRun ();
		// 0.4 + 9.5 = 9.9 s after the tap the button is still shown; by 10.1 s it is gone.
		Run ("wait 9.5");
		Assert.True (Gui.headstartObject.activeSelf);
		Run ("wait 0.2");
		Assert.False (Gui.headstartObject.activeSelf);
	}

	[Fact]
	public void PauseFreezesTheRunAndResumeGoesOn () {
		StartRun ();
		Run ("click GUI OnPause", "wait 0.1");
		// Read after 0.1 s of pause, so neither the score nor z may move during the next second.
		int score = Gui.score;
		float z = Player.transform.position.z;
		Assert.True (Gui.pauseDialog.activeSelf);
		Run ("wait 1");
		Assert.Equal (score, Gui.score);
		Assert.Equal (z, Player.transform.position.z);

		Run ("click GUI OnResume", "wait 0.5");
		Assert.True (Playing);
		Assert.False (Gui.pauseDialog.activeSelf);
		Assert.True (Gui.score > score);
	}

	[Fact]
	public void GameOverKeepsScoreAndCoinsThenShowsTheDialogAndAnAd () {
		// The saved coin total should be these 10 plus the one coin placed 5 ahead.
		Game.coin = 10;
		StartRun ();
		Place (Pools.coinPool, 5);
		// The train at 20 ends the run within the 0.5 s wait.
		Place (Pools.redTrainPool, 20);
		string printed = Printed ("wait 0.5");
		Assert.Equal (Game.GameState.GameOver, Game.gameState);
		// Progress was zeroed, so this run's score becomes the best.
		Assert.Equal (Gui.score, Game.bestScore);
		Assert.Equal (11, PlayerPrefs.GetInt ("Game Coin", 0));
		Assert.False (Gui.gameoverDialog.activeSelf);

		// The game over dialog shows up only within the next second, together with the
		// interstitial ad line in the output.
		printed += Printed ("wait 1");
		Assert.True (Gui.gameoverDialog.activeSelf);
		Assert.Equal (Gui.score.ToString (), Gui.scoreLabelGameOver.text);
		Assert.Contains ("[ad] Admob interstitial", printed);
	}

	[Fact]
	public void ReplayLoadsANewLevelAndTheMainMenuIsNotInThisBuild () {
		StartRun ();
		Place (Pools.redTrainPool, 10);
		Run ("wait 1.5");
		// This build cannot load the menu scene, so the click only prints an error and the dialog
		// stays up.
		Assert.Contains ("'Main Menu' couldn't be loaded", Printed ("click GUI OnMainMenu", "wait 0.1"));
		Assert.True (Gui.gameoverDialog.activeSelf);

		GamePlayGUI old = Gui;
		// Replay loads a new level, so there is a new GUI instance and the state goes back to
		// Start.
		Run ("click GUI OnReply", "wait 0.1");
		Assert.NotSame (old, Gui);
		Assert.Equal (Game.GameState.Start, Game.gameState);
		Assert.True (Gui.tapToStart.activeSelf);

		StartRun ();
		old = Gui;
		Run ("click GUI RestartButtonClicked", "wait 0.1");
		Assert.NotSame (old, Gui);
		Assert.Equal (0f, Player.transform.position.z);
	}

	[Fact]
	public void ProgressAndABoughtHoverboardSurviveARestartAndResetZeroesTheBestScore () {
		Game.bestScore = 500;
		Game.coin = 1500;
		Game.jetPackRank = 2;
		Game.mysteryboxCount = 1;
		Game.headStartCount = 2;
		// A hoverboard costs 300, taking the coins from 1500 to 1200.
		Assert.True (Game.PurchaseHoverBoard ());

		// Zeroing the statics and reloading shows which values come back from the saved prefs.
		ZeroProgress ();
		Restart ();
		Run ("wait 0.1");
		Assert.Equal (new[] { 500, 1200, 2, 1, 1, 2 },
			new[] { Game.bestScore, Game.coin, Game.jetPackRank, Game.mysteryboxCount, Game.hoverBoardCount, Game.headStartCount });

		// Reset clears the best score, yet the 1200 coins come back after the next reload.
		Game.Reset ();
		ZeroProgress ();
		Restart ();
		Run ("wait 0.1");
		Assert.Equal (0, Game.bestScore);
		Assert.Equal (1200, Game.coin);
	}

	[Fact]
	public void TheBackKeyQuits () {
		Run ("key Escape");
		// Escape sets Application.quit.
		Assert.True (Application.quit);
	}

	[Fact]
	public void KeptObjectsOutliveALevelLoadAndPlaceholdersGo () {
		Run ("wait 0.1");
		Assert.DoesNotContain (GameObject.scene, o => o.name == "Placeholder");
		// The last object carrying DoNotDistroy must still be in the scene after the reload.
		GameObject kept = GameObject.scene.Last (o => o.GetComponent<DoNotDistroy> () != null);
		AdSettings settings = AdSettings.instance;

		Run ("click GUI OnReply", "wait 0.1");
		Assert.Contains (kept, GameObject.scene);
		Assert.Same (settings, AdSettings.instance);
		// After the reload only one AdSettings exists, and it is the same instance as before.
		Assert.Single (GameObject.scene, o => o.GetComponent<AdSettings> () != null);
	}
}
