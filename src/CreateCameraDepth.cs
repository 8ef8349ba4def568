using UnityEngine;

[ExecuteInEditMode]
public class CreateCameraDepth : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	 	// Set every frame, in edit mode too, so the camera keeps rendering a depth texture.
	 	GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth ;
	}
}
