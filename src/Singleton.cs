using UnityEngine;

/// <summary>
/// Creates the one T on first use, on its own object that outlives level loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new() {

	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				GameObject holder = new GameObject (typeof(T).Name);
				DontDestroyOnLoad (holder);
				instance = holder.AddComponent<T> ();
			}
			return instance;
		}
	}
}
