using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It loads the level and runs its frames from typed input, one
/// event a line, each applied in the next frame:
///   down X Y, up X Y      the touch (mouse button 0) pressed or released at pixel (X, Y)
///   key Escape            a key pressed (Android's back button)
///   click OBJECT METHOD   an NGUI button press: METHOD sent to the active object of that name
///   wait SECONDS          frames at a fixed step for that long, then the screen is printed
/// </summary>
static class Program {
	internal const float FrameTime = 0.02f;

	static void Main () {
		Level.Load ();
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null)
			Apply (line);
	}

	internal static void Apply (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ()) {
		case "down":
		case "up":
			Input.mousePosition = new Vector3 (float.Parse (words[1]), float.Parse (words[2]), 0);
			Input.pressed = words[0] == "down";
			Input.released = words[0] == "up";
			break;
		case "key":
			Input.key = Enum.Parse<KeyCode> (words[1]);
			break;
		case "click":
			GameObject target = GameObject.scene.FirstOrDefault (o => o.name == words[1] && o.activeInHierarchy);
			if (target == null) {
				Console.WriteLine ("No active object named " + words[1]);
				return;
			}
			target.SendMessage (words[2]);
			break;
		case "wait":
			for (int frames = (int)Math.Round (float.Parse (words[1]) / FrameTime); frames > 0; frames--)
				Engine.Step (FrameTime);
			PrintScreen ();
			return;
		default:
			Console.WriteLine ("Unknown input: " + line);
			return;
		}
		Engine.Step (FrameTime);
	}

	/// <summary>The game state, the player, what the GUI shows and which power-up objects are on.</summary>
	static void PrintScreen () {
		PlayerScript player = PlayerScript.instance;
		Vector3 at = player.transform.position;
		Console.WriteLine ("[{0:0.00} s] {1} | lane {2} at ({3:0.0}, {4:0.0}, {5:0.0}) playing {6}", Time.time, Game.gameState,
			player.currentLane, at.x, at.y, at.z, player.playerFBX.animation.clip);
		List<string> shown = new List<string> ();
		Shown (GamePlayGUI.instance.transform, shown);
		Console.WriteLine ("  GUI: " + string.Join (", ", shown));
		GameObject[] powers = { player.magnetObject, player.jetPackObject, player.hoverboardObject, player.sneakersL, player.sneakersR };
		Console.WriteLine ("  power-ups on: " + string.Join (", ", powers.Where (o => o.activeSelf).Select (o => o.name)));
	}

	static void Shown (Transform parent, List<string> shown) {
		foreach (Transform child in parent.children.Where (c => c.gameObject.activeSelf)) {
			UILabel label = child.GetComponent<UILabel> ();
			shown.Add (label == null ? child.gameObject.name : child.gameObject.name + " \"" + label.text + "\"");
			Shown (child, shown);
		}
	}
}
