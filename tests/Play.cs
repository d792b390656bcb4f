using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds the level as the start does, from zeroed progress, and plays it with the start's input.
/// The blocks are emptied of trains and barigades, so a test meets only what it places.
/// </summary>
public abstract class Play {
	static Play () {
		Environment.SetEnvironmentVariable ("PLAYERPREFS_PATH", Path.Combine (Path.GetTempPath (), "runner-test-prefs"));
	}

	protected Play () {
		PlayerPrefs.DeleteAll ();
		ZeroProgress ();
		Time.timeScale = 1;
		Restart ();
	}

	protected static PlayerScript Player { get { return PlayerScript.instance; } }
	protected static GamePlayGUI Gui { get { return GamePlayGUI.instance; } }
	protected static ObjectPoolingManager Pools { get { return ObjectPoolingManager.instance; } }
	protected static string Animation { get { return Player.playerFBX.animation.clip; } }

	protected static void ZeroProgress () {
		foreach (FieldInfo field in typeof (Game).GetFields (BindingFlags.Static | BindingFlags.Public).Where (f => f.FieldType == typeof (int)))
			field.SetValue (null, 0);
	}

	protected static void Restart () {
		Level.Load ();
		foreach (BlockScript block in BlockManager.instance.blocks.Select (b => b.GetComponent<BlockScript> ()))
			block.leftLaneItem = block.centerLaneItem = block.rightLaneItem = new ItemType[4];
	}

	protected static void Run (params string[] lines) {
		foreach (string line in lines)
			Program.Apply (line);
	}

	/// <summary>The first tap, then a wait past the double-tap time.</summary>
	protected static void StartRun () {
		Run ("down 100 300", "up 100 300", "wait 0.4");
	}

	protected static string Printed (params string[] lines) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			Run (lines);
		} finally {
			Console.SetOut (console);
		}
		return printed.ToString ();
	}

	/// <summary>Puts a pooled object dz ahead of the player in a lane.</summary>
	protected static GameObject Place (ObjectPooling pool, float dz, int lane = 1) {
		return Place (pool.GetObject (), dz, lane);
	}

	protected static GameObject PowerUp (string tag, float dz) {
		GameObject prefab = PowerUpGenerator.instance.powerUps.First (p => p.tag == tag);
		return Place ((GameObject)UnityEngine.Object.Instantiate (prefab, Vector3.zero, Quaternion.identity), dz, 1);
	}

	static GameObject Place (GameObject item, float dz, int lane) {
		item.transform.position = new Vector3 (GameManager.instance.lanePositions[lane], 0, Player.transform.position.z + dz);
		item.SetActive (true);
		return item;
	}
}
