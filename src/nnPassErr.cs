using UnityEngine;

public class nnPassErr : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Return quits the application. Quit does nothing inside the Editor.
		if (Input.GetKey(KeyCode.Return))
		{
			Application.Quit();
		}
	}
}
