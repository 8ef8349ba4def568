/*
 * Scales a Light's intensity each frame by Curve sampled at the timer, relative to the intensity
 * the light had at Start. The default curve fades from full intensity to zero over one second.
 */
using UnityEngine;

public class nnEffAnmLight : nnEffAnmBase {

	public	AnimationCurve	Curve;

	Light mLight = null;
	float			mInitIntensity;

	nnEffAnmLight()
	{
		Curve = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 0.0f);
	}

	public override float GetDuration()
	{
		mDuration = 0.0f;

		CalcDuration( Curve );

		return	mDuration;
	}

	// Use this for initialization
	void Start ()
	{
		mLight = GetComponent< Light >();
		if( mLight ){
			mInitIntensity = mLight.intensity;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		TimerUpdate();


		if( mLight )
		{
			mLight.intensity = mInitIntensity * Curve.Evaluate( mTimer );
		}
	}
}
