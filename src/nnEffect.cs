/*
 * Self-destroying effect root. At Start it walks every descendant to collect particle systems and
 * animators, and takes as its lifetime the longest non-looping particle duration or first-clip
 * length, including its own Animator's first clip. Each Update then advances mTimer by scaled
 * delta time and destroys the GameObject once the lifetime is reached, unless Loop is set. Stop
 * clears Loop and turns off emission on looping child particle systems, so the countdown resumes
 * and the existing particles fade out.
 */
using UnityEngine;
using System.Collections.Generic;

// nnEffectにくっつけるコンポーネント


[AddComponentMenu("nn/Effect/nnEffect")]
[ExecuteInEditMode]
public class nnEffect : MonoBehaviour
{
	public delegate	bool cbChild( Transform transform );

	Animator				mMyAnimator	;
	public	bool			Loop		;
	private	float			mDuration	;
	[HideInInspector]
	public	float			mTimer		;
	[HideInInspector]
	public	float			mTimeElipsed;
	private List<ParticleSystem>	mChildParticles = new List<ParticleSystem>();
	private List<Animator>			mChildAnim		= new List<Animator>();

	[HideInInspector]
	public	float			TimeScale	= 1.0f;
	public	float		PreviewTimeScale= 1.0f;
	public	float		PreviewDuration = 1.0f;

	private float LastTime;
	private float CurTime;

	private bool	mPlay;
	public	int		mTotalParticles;

	[HideInInspector]
	public	bool	PreviewLoop;

	public void CalculateDuration(){
	}
		
	public virtual void PreviewPlay()
	{
	}

	public virtual void PreviewStop()
	{
	}

	
	public virtual void PreviewPause()
	{
	}

	
	
	public void ResetTimeCount(){
		LastTime = CurTime = Time.realtimeSinceStartup;
	}
	
	public bool GetPlay()
	{
		return	mPlay;
	}
	
	public bool isLoop()
	{
		return	Loop;
	}
	
	public float GetTimer()
	{
		return	mTimer;
	}
	
	///-----------------------------------------------------------------
	/// スタート
	///-----------------------------------------------------------------
	void Start ()
	{
		PreviewTimeScale = 1.0f;
		PreviewDuration = 0.0f;
		mDuration = 0.0f;

		// だめだ！　どこにくっついてるのかわからない！
		mMyAnimator = gameObject.GetComponent<Animator>();
		//もしもアニメーターがいる場合は
		if( mMyAnimator && mMyAnimator.runtimeAnimatorController && mMyAnimator.runtimeAnimatorController.animationClips.Length > 0 && mMyAnimator.runtimeAnimatorController.animationClips[0] ){
			// The root's own first clip sets the starting lifetime, and children can only lengthen
			// it.
			mDuration = mMyAnimator.runtimeAnimatorController.animationClips[0].length;
		}
		
		//全ての子供のアニメーションとパーティクルを再生
		RoundChildren( transform, _cbChild );

		//タイマーをリセットしとく

		mTimer	= 0.0f;
		LastTime = CurTime = 0.0f;
		mTimeElipsed = 0.0f;

	}


	///-----------------------------------------------------------------
	/// 更新
	///-----------------------------------------------------------------
	void Update ()
	{
		// While Loop is set the timer is frozen, so after Stop the remaining lifetime counts on
		// from where it paused; an effect looped from the start with a 3-second lifetime lives 3
		// more seconds.
		if( Loop )
		{
			return ;
		}
		mTimer += Time.deltaTime * TimeScale;
		if( mDuration <= mTimer)
		{
			Destroy( gameObject );
		}
	}

	public void Stop()
	{
		Loop = false;
		foreach(ParticleSystem ps in mChildParticles)
		{
			if( ps.loop ){
				var em = ps.emission;
				// Only looping systems need this, because non-looping ones stop on their own
				// within the lifetime.
				em.enabled = false;//新しく出さないようにする

			}
		}


	}

	bool _cbChild( Transform transform )
	{
		ParticleSystem ps = transform.gameObject.GetComponent<ParticleSystem>();
		Animator		anim = transform.gameObject.GetComponent<Animator>();
		//パーティクルがいた
		if( ps )
		{
			ps.playbackSpeed = 1.0f;
			
			mChildParticles.Add( ps );
			//一番最後に終了するもの
			if( !ps.loop && ps.duration > mDuration ){
				// Looping systems are left out because they never finish by themselves, and
				// counting them would make the lifetime endless.
				mDuration = ps.duration;
			}
	
		}
		if( anim )
		{
			mChildAnim.Add( anim );

			if( anim.runtimeAnimatorController && anim.runtimeAnimatorController.animationClips.Length > 0 && anim.runtimeAnimatorController.animationClips[0] ){
				if( anim.runtimeAnimatorController.animationClips.Length > 1 ){
					// Only clip 0 is counted, even when more clips are present and this error is
					// logged.
					Debug.LogError( anim.name + " : このエフェクトのアニメーションファイルにクリップが１つ以上あります！\n対応出来るクリップ数は１つまでです" );
				}
				if( anim.runtimeAnimatorController.animationClips[0].length > mDuration ){
					mDuration = anim.runtimeAnimatorController.animationClips[0].length;
				}
			}
		}

		// Returning false makes RoundChildren visit the whole hierarchy.
		return	false;
	}

	
	public void EditorUpdate(){
	}

	///-----------------------------------------------------------------
	/// 子供（と孫）のコールバック
	///-----------------------------------------------------------------
	public static Transform RoundChildren( Transform transform , cbChild func )
	{
		foreach( Transform child in transform )
		{
			if( func( child ) ){
				return	child;
			}
			// Depth-first walk; only a direct child's true result is returned, since the result of
			// this recursive call is discarded.
			RoundChildren( child , func );
		}
		return	null;
	}

}
