using UnityEngine;

/// <summary>
/// Has no behaviour. Attaching it changes nothing at runtime.
/// </summary>
public class SetShaderOffsets : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
