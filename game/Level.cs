/*
 * Builds the one level in code: Load registers the level name and a build callback with
 * Application, then loads index 0, which destroys the objects not kept and calls Build. Build
 * makes the inactive holder before anything else, because Prefab parents every template to it
 * through the prefabs field. Objects made at the root are active, so their behaviours get Awake as
 * they are added. Templates stay asleep under the holder and are handed to the pools, BlockManager
 * and PowerUpGenerator.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's level, built in code the way the Unity scene holds it, with every public field wired.
/// Art is blank: objects carry no meshes, only the boxes that collide. Prefabs sit under an inactive
/// holder, so they stay out of the running scene.
/// </summary>
static class Level {
	/// <summary>
	/// LoadLevel with this name finds index 0 in the one-entry levels array; any other name logs an
	/// error and loads nothing.
	/// </summary>
	internal const string Name = "Game";
	/// <summary>
	/// Parent of every template; it is null until Build makes the holder, and each rebuild replaces
	/// it.
	/// </summary>
	static Transform prefabs;

	/// <summary>Makes this the build's one level and loads it.</summary>
	internal static void Load () {
		Application.levels = new[] { Name };
		// The index is ignored, so any load, including one that LoadLevel requests later, rebuilds
		// this same level.
		Application.build = index => Build ();
		Application.Load (0);
	}

	static void Build () {
		GameObject holder = new GameObject ("Prefabs");
		// Deactivated before anything is put under it, so behaviours added to templates get no
		// Awake and frames skip them.
		holder.SetActive (false);
		prefabs = holder.transform;

		GameObject manager = Make ("GameManager");
		manager.AddComponent<Game> ();
		manager.AddComponent<GameManager> ();
		manager.AddComponent<AndroidScript> ();
		Make ("SwipeControl").AddComponent<SwipeControl> ();
		SoundFxManager sound = Make ("SoundFx").AddComponent<SoundFxManager> ();
		// Two sources sit on one object, so each is kept in its own field; GetComponent would
		// return only the first.
		sound.coinCollectSound = sound.gameObject.AddComponent<AudioSource> ();
		sound.jumpSound = sound.gameObject.AddComponent<AudioSource> ();
		Make ("AdSettings").AddComponent<AdSettings> ();
		Make ("Persistent").AddComponent<DoNotDistroy> ();
		Make ("Placeholder").AddComponent<DestroyOnStart> ();

		BuildPools ();
		BuildTrack ();
		BuildPlayer ();
		BuildGui ();
	}

	static void BuildPools () {
		ObjectPoolingManager pools = Make ("ObjectPooling").AddComponent<ObjectPoolingManager> ();
		GameObject coin = Prefab ("Coin", "Coin");
		Box<Collider> (coin, 1, 1, 2);
		pools.coinPool = Pool (pools, coin);
		pools.redTrainPool = Pool (pools, Train ("RedTrain"));
		pools.greenTrainPool = Pool (pools, Train ("GreenTrain"));
		pools.slantTrainPool = Pool (pools, Train ("SlantTrain"));
		GameObject small = Prefab ("SmallBarigade", "SmallBarigade");
		Box<Collider> (small, 2, 1, 0.5f);
		pools.smallBarigadePool = Pool (pools, small);
		// A large barigade stands above the ground: rolling passes under it, a jump does not clear it.
		GameObject large = Prefab ("LargeBarigade", "LargeBarigade");
		// Box first centres it at height / 2 = 1; raising the centre to 2 moves the box from y 0
		// to 2 up to y 1 to 3.
		Box<Collider> (large, 2, 2, 0.5f).center = new Vector3 (0, 2, 0);
		pools.largeBarigadePool = Pool (pools, large);
	}

	/// <summary>A train runs 24 units along +z: a front box to crash into and a box down each side.</summary>
	static GameObject Train (string name) {
		GameObject train = Prefab (name);
		Box<Collider> (Make ("Front", train.transform, 0, 0, "Train"), 2, 4, 0.5f);
		// side is -1 and then 1, giving boxes centred at x ±1.1 and z 12; being 0.2 wide and 24
		// deep, they cover x 1.0 to 1.2 on each side, edge to edge with the front, and z 0 to 24.
		for (int side = -1; side <= 1; side += 2)
			Box<Collider> (Make ("Side", train.transform, side * 1.1f, 12, "Side Collider"), 0.2f, 4, 24);
		return train;
	}

	static void BuildTrack () {
		// Each platform holds one block: a 60-unit gap, then four slots of 30.
		GameObject platform = Prefab ("Platform");
		// 180 is the 60-unit gap plus 4 × 30, where one block's slots end.
		Make ("Spwan Point", platform.transform, 0, 180);
		platform.AddComponent<SetShaderOffsets> ();
		Make ("PlatformManager").AddComponent<PlatformManager> ().platform = new[] { platform };

		// Each block has three lanes of four slots. In the first block, the left lane's train
		// lands 60 ahead of the block, and its barigade lands at 60 + 2 × 30 = 120.
		Make ("BlockManager").AddComponent<BlockManager> ().blocks = new[] {
			Block ("TNBN", "NBNT", "BNTN"),
			Block ("NTNB", "TNBN", "NNTT"),
			Block ("BNNT", "NTBN", "TBNN"),
		};

		PowerUpGenerator generator = Make ("PowerUpGenerator").AddComponent<PowerUpGenerator> ();
		string[] tags = { "MagnetPower", "JatPackPower", "SuperSneak", "2xScores", "5xScores", "MysteryBox", "SuperMysteryBox" };
		// Select is lazy; ToArray forces all seven prefabs to be made now, once.
		generator.powerUps = tags.Select (tag => {
			GameObject power = Prefab ("PowerUp " + tag, tag);
			Box<Collider> (power, 1, 1, 2);
			return power;
		}).ToArray ();
	}

	/// <summary>Each letter is a slot of the lane: N nothing, T a train, B a barigade.</summary>
	static GameObject Block (string left, string center, string right) {
		GameObject block = Prefab ("Block");
		BlockScript script = block.AddComponent<BlockScript> ();
		script.leftLaneItem = Items (left);
		script.centerLaneItem = Items (center);
		script.rightLaneItem = Items (right);
		block.AddComponent<GenerateCoinsInBlock> ();
		return block;
	}

	static ItemType[] Items (string slots) {
		// Any letter but T or B, lowercase included, gives Nothing: "BNTN" gives Barigade,
		// Nothing, Train, Nothing.
		return slots.Select (slot => slot == 'T' ? ItemType.Train : slot == 'B' ? ItemType.Barigade : ItemType.Nothing).ToArray ();
	}

	static void BuildPlayer () {
		GameObject player = Make ("Player");
		// 1 by 2 by 1, spanning y 0 to 2 above the player's position.
		CharacterController controller = Box<CharacterController> (player, 1, 2, 1);
		PlayerScript script = player.AddComponent<PlayerScript> ();
		script.controller = controller;
		script.magnetObject = Make ("Magnet", player.transform);
		script.jetPackObject = Make ("JetPack", player.transform);
		script.hoverboardObject = Make ("Hoverboard", player.transform);
		script.sneakersL = Make ("SneakerL", player.transform);
		script.sneakersR = Make ("SneakerR", player.transform);
		script.playerFBX = Make ("playerFBX", player.transform);
		script.playerFBX.AddComponent<Animation> ();
		script.playerFBX.AddComponent<PlayerAnimationController> ();
		player.AddComponent<PlayerCollisionDetector> ().coinPfx = Make ("CoinParticles", player.transform).AddComponent<ParticleEmitter> ();
		player.AddComponent<PlayerPowerManager> ();
		player.AddComponent<UpperCoinsScript> ();
	}

	static void BuildGui () {
		GamePlayGUI gui = Make ("GUI").AddComponent<GamePlayGUI> ();
		Transform hud = gui.transform;
		gui.tapToStart = Make ("TapToStart", hud);
		gui.ScoreLabel = Label ("Score", hud);
		gui.ScoreObject = gui.ScoreLabel.gameObject;
		gui.CoinCollectLabel = Label ("Coins", hud);
		gui.CoinCollectLabel.text = "0";
		gui.CoinCollectObj = gui.CoinCollectLabel.gameObject;
		gui.HighScoreLabel = Label ("Best", hud);
		gui.HighScoreObject = gui.HighScoreLabel.gameObject;
		gui.MultiplierLabel = Label ("Multiplier", hud);
		gui.MultiplierObj = gui.MultiplierLabel.gameObject;
		gui.pauseButton = Make ("PauseButton", hud);
		gui.headstartObject = Make ("HeadStartButton", hud);
		gui.pauseDialog = Make ("PauseDialog", hud);
		// It sits under the pause dialog, so it is hidden whenever the dialog is inactive.
		gui.resumeButton = Make ("ResumeButton", gui.pauseDialog.transform);
		gui.gameoverDialog = Make ("GameOverDialog", hud);
		gui.scoreLabelGameOver = Label ("GameOverScore", gui.gameoverDialog.transform);
		gui.mysteryBoxDialog = Make ("MysteryBoxDialog", hud);

		MysteryBoxOpen box = Make ("MysteryBox", hud).AddComponent<MysteryBoxOpen> ();
		Transform ui = box.transform;
		gui.mysteryBoxUI = box.gameObject;
		box.mysteryBoxScreen = gui.mysteryBoxDialog;
		box.mysteryBoxesObject = new[] { Make ("Box", ui), Make ("SuperBox", ui) };
		box.earnedItems = new[] { Make ("EarnedCoins", ui), Make ("EarnedHoverboards", ui), Make ("EarnedHeadStarts", ui) };
		// Earned items start hidden, so they stay out of the printed GUI until shown.
		foreach (GameObject item in box.earnedItems)
			item.SetActive (false);
		box.tapGuideText = Label ("TapGuide", ui);
		box.resultText = Label ("Result", ui);
		box.coinText = Label ("Wallet", ui);
	}

	/// <summary>
	/// Local y is always 0. The parent is set before localPosition, so x and z are offsets from the
	/// parent; an object with no parent sits active at the root.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float z = 0, string tag = "Untagged") {
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3 (x, 0, z);
		return o;
	}

	static GameObject Prefab (string name, string tag = "Untagged") {
		return Make (name, prefabs, 0, 0, tag);
	}

	/// <summary>A box standing on its object's position.</summary>
	static T Box<T> (GameObject o, float width, float height, float depth) where T : Collider, new() {
		T collider = o.AddComponent<T> ();
		collider.size = new Vector3 (width, height, depth);
		// Centring at half the height puts the box's bottom on the object's position: a height of
		// 4 spans y 0 to 4.
		collider.center = new Vector3 (0, height / 2, 0);
		return collider;
	}

	static ObjectPooling Pool (ObjectPoolingManager pools, GameObject prefab) {
		ObjectPooling pool = Make (prefab.name + "Pool", pools.transform).AddComponent<ObjectPooling> ();
		pool.objectToPool = prefab;
		return pool;
	}

	static UILabel Label (string name, Transform parent) {
		return Make (name, parent).AddComponent<UILabel> ();
	}
}
