/*
 * Shared timing for effect animations. Subclasses raise mDuration through CalcDuration, advance
 * mTimer with TimerUpdate each frame, and then sample their curves at mTimer.
 */
using UnityEngine;

public class nnEffAnmBase : MonoBehaviour {

	protected	float	mDuration;
	protected	float	mTimer;

	[Range(0.01f,10)]
	public	float	TimeScale = 1;

	protected	bool	mPlay = true;
	public		virtual	void Play()
	{
		mPlay = true;
	}
	public		virtual	void Stop()
	{
		mPlay = false;
		mTimer = 0;
	}
	public		virtual	void Pause()
	{
		mPlay = false;
	}

	public		virtual	float GetDuration()
	{
		return	0.0f;
	}

	//全体の時間計算
	public	void	CalcDuration( AnimationCurve Curve )
	{
		if( Curve.length > 1 )
		{

			float	max = Curve.keys[Curve.length-1].time ;
			if( mDuration < max )
			{
				mDuration = max;
			}
		
		}
	}
	
	//タイマー更新
	public	bool TimerUpdate()
	{
		if( !mPlay ){
				return false;
		}
		// A larger TimeScale slows playback: at 2, a curve that ends at 1 second takes 2 seconds.
		mTimer += Time.deltaTime / TimeScale;
		

		//終了判定
		if( mTimer >= mDuration ){
				return true;
		}
		return	false;
	}
}
