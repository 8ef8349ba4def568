/*
 * Test prop that bobs along its local Y by a sine of size WaveSize and spins about local Y at
 * RotSpeed degrees per second.
 */
using UnityEngine;

[AddComponentMenu("nn/Effect/nnEffTestObject")]
public class nnEffTestObject : MonoBehaviour
{
	[Range(0,360)]
	public float RotSpeed = 45;
	[Range(0,10)]
	public float WaveSpeed = 1;
	[Range(0,10)]
	public float WaveSize = 0;

	private float mWaveTimer = 0;
	private Vector3 mStartPos;
	private Vector3 mPos;

	// Use this for initialization
	void Start ()
	{
		mStartPos = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
	{
		mWaveTimer += Time.deltaTime * WaveSpeed;
		// Phase advances WaveSpeed radians per second, so at WaveSpeed 1 one bob takes about 6.28
		// s; the default WaveSize 0 gives no bob. The default RotSpeed of 45 completes a turn in 8
		// s.
		float Wave = Mathf.Sin(mWaveTimer) * WaveSize;
		this.transform.localPosition =
			new Vector3(mStartPos.x , mStartPos.y + Wave , mStartPos.z);

		this.transform.localEulerAngles =
			new Vector3
			(
				this.transform.localEulerAngles.x ,
				this.transform.localEulerAngles.y + (RotSpeed * Time.deltaTime) ,
				this.transform.localEulerAngles.z
			);
	}
}
