/*
 * Holds two sound sources that Level assigns; Awake publishes it through the static instance.
 */
using UnityEngine;

public class SoundFxManager : MonoBehaviour {

	public static SoundFxManager instance;

	public AudioSource coinCollectSound;
	public AudioSource jumpSound;

	void Awake () {
		instance = this;
	}
}
