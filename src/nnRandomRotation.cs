using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("nn/Effect/nnRandomRotation")]
public class nnRandomRotation : MonoBehaviour
{
	public	float	minValue;
	public	float	maxValue;
	
	void OnEnable()
	{
		// Adds to the current Z angle on every enable, so repeated enables keep accumulating
		// rotation.
		transform.eulerAngles += new Vector3(0,0,Random.Range(minValue,maxValue));
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
