// Stand-in for the Unity engine's built-in components that src/ uses. There is no art, sound or
// physics engine: animations only remember their clip, and colliders are boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Animation : Component {
		internal string clip;

		public void Play (string animation) {
			clip = animation;
		}

		/// <summary>True for the clip last played.</summary>
		public bool IsPlaying (string animation) {
			return clip == animation;
		}
	}

	/// <summary>A box of the given size around its object's position, moved by center.</summary>
	public class Collider : Component {
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		internal bool Overlaps (Collider other) {
			Vector3 a = transform.position + center, b = other.transform.position + other.center;
			return Math.Abs (a.x - b.x) * 2 < size.x + other.size.x
				&& Math.Abs (a.y - b.y) * 2 < size.y + other.size.y
				&& Math.Abs (a.z - b.z) * 2 < size.z + other.size.z;
		}
	}

	/// <summary>Moves its object over flat ground at y = 0; the frame loop sends it trigger messages.</summary>
	public class CharacterController : Collider {
		public bool isGrounded;
		internal List<Collider> touching = new List<Collider> ();

		public void Move (Vector3 motion) {
			Vector3 position = transform.position + motion;
			isGrounded = position.y <= 0;
			if (isGrounded)
				position.y = 0;
			transform.position = position;
		}
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class AudioSource : Component {
		public void Play () {
		}
	}
}
