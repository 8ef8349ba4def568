/*
 * Drives the local position, rotation and scale from nine per-axis curves, all sampled at the
 * shared timer each frame. An axis whose curve has fewer than two keys keeps its current value, so
 * only the keyed axes animate.
 */
using UnityEngine;

public class nnEffAnmTransform : nnEffAnmBase {

	public	AnimationCurve	CurvePosX;
	public	AnimationCurve	CurvePosY;
	public	AnimationCurve	CurvePosZ;
	public	AnimationCurve	CurveRotX;
	public	AnimationCurve	CurveRotY;
	public	AnimationCurve	CurveRotZ;
	public	AnimationCurve	CurveSclX;
	public	AnimationCurve	CurveSclY;
	public	AnimationCurve	CurveSclZ;

	// Use this for initialization
	void Start ()
	{
		CalcDurationAll();
	}
	
	public override float GetDuration()
	{
		return CalcDurationAll();
	}

	//-------------------------------------------------
	float CalcDurationAll()
	{
		// 初期化
		mDuration = 0.0f;

		// 全ての計算！
		CalcDuration( CurvePosX );
		CalcDuration( CurvePosY );
		CalcDuration( CurvePosZ );
		CalcDuration( CurveRotX );
		CalcDuration( CurveRotY );
		CalcDuration( CurveRotZ );
		CalcDuration( CurveSclX );
		CalcDuration( CurveSclY );
		CalcDuration( CurveSclZ );

		// Each CalcDuration call can only raise mDuration, so the result is the latest last-key
		// time; for example, curves that end at 0.5 and 2.0 give 2.0.
		return	mDuration;
	}

	void Update ()
	{
		TimerUpdate();

		transform.localPosition = UpdateCurve( transform.localPosition, CurvePosX, CurvePosY, CurvePosZ );
		transform.localEulerAngles = UpdateCurve( transform.localEulerAngles, CurveRotX, CurveRotY, CurveRotZ );
		transform.localScale = UpdateCurve( transform.localScale, CurveSclX, CurveSclY, CurveSclZ );
	}

	//-------------------------------------------------
	// 座標計算
	Vector3 UpdateCurve( Vector3 v, AnimationCurve CurveX, AnimationCurve CurveY, AnimationCurve CurveZ  )
	{
		// A curve with zero or one key is skipped; for example, if only CurvePosY is keyed, only y
		// moves and x and z stay as they are.
		if( CurveX.keys.Length > 1 ){
			v.x = CurveX.Evaluate( mTimer );
		}
		if( CurveY.keys.Length > 1 ){
			v.y = CurveY.Evaluate( mTimer );
		}
		if( CurveZ.keys.Length > 1 ){
			v.z = CurveZ.Evaluate( mTimer );
		}
		return	v;
	}
}
