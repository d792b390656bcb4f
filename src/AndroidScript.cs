using UnityEngine;

public class AndroidScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	    	
	}

	
	// Update is called once per frame
	void Update ()
    {
        // Unity reports the Android back button as Escape, so back quits the app.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	
	}
}
