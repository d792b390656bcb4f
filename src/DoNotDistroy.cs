using UnityEngine;

public class DoNotDistroy : MonoBehaviour
{

    
	// Use this for initialization
    void Start()
    {
        // Called from Start, so persistence across scene loads applies only once Start has run.
        DontDestroyOnLoad(this.gameObject);
	}

	
	// Update is called once per frame
    void Update()
    {
	
	}
}
