/*
 * Flying carrier that enters from the side matching its start position and makes a loop. _MoveSub
 * moves 2 units per frame along heading m_AglZ in degrees, mirrored in x for right-side starts.
 * The carrier cruises in until |x| < 80, then turns at 2°/frame to 180 and at 4°/frame to 540. It
 * turns at 2°/frame again to 720, resets the heading to 0 and flies straight out until released at
 * the map border.
 */
using UnityEngine;

public class wgObjItemCarrier : wgObjEnemy
{	
	private float				m_AglZ;
	private float				m_AglSpd;
	
	//　初期化時の処理
	public override void _Init()
	{
		base._Init();

	}
	
	//　毎Updateの時の処理
	public override void _Step()
	{
	    StepDelegate[] _List =
	    {
        	new StepDelegate( _StepInit ),
         	new StepDelegate( StepStrike ),
         	new StepDelegate( StepDamage ),
         	new StepDelegate( StepDead ),
         	new StepDelegate( _StepMove1 ),
         	new StepDelegate( _StepMove2 ),
         	new StepDelegate( _StepMove3 ),
         	new StepDelegate( _StepMove4 ),
         	new StepDelegate( _StepMove5 ),
		};
		
		Step0TblJumpEnemy(_List);
	}

	//　初期時
	private void _StepInit()
	{
		StepInit();
		
		// A positive start x places it at x=288 heading left (cos factor -2); otherwise it starts
		// at -288 heading right.
		if( m_StartPos.x > 0 )
		{
			wgTransformExtension.SetPosX( this.transform, 288 );
		}
		else
		{
			wgTransformExtension.SetPosX( this.transform, -288 );
		}
		
		m_AglZ = 0;
	}

	//　移動共通処理	
	private void _MoveSub( float AglSpd )
	{		
		//　ふわふわん
		m_AglZ += AglSpd;	//　180度90のスピードで→からトップコースを経由して←へ

		// At heading 0 it moves 2 inward horizontally; at 90 it moves 2 straight up.
		wgTransformExtension.AddPosX( this.transform, Mathf.Cos( Mathf.PI*2*m_AglZ/360 )*( ( m_StartPos.x > 0 )? -2 : 2 ) );//　振幅±２
		wgTransformExtension.AddPosY( this.transform, Mathf.Sin( Mathf.PI*2*m_AglZ/360 )*2 );	//　振幅±２
	}

	//　定点まで快速的飛来
	private void _StepMove1()
	{
		AnmSetChk();
		_MoveSub(0);	//　スピード普通ちょい左回り
		
		if( Mathf.Abs( this.transform.position.x ) < 80 )
		{
			Step0Inc();
		}
	}
	
	//　ぴーえっっくす
	private void _StepMove2()
	{
		_MoveSub(2);//　スピード普通ちょい左回り

		if( m_AglZ >= 180 )
		{
			Step0Inc();
		}
	}
	
	//　さん
	private void _StepMove3()
	{
		_MoveSub(4);//　スピード普通ちょい左回り

		if( m_AglZ >= 540 )
		{
			Step0Inc();
		}
	}
	
	//　ぴーえっくす
	private void _StepMove4()
	{
		_MoveSub(2);//　スピード普通ちょい左回り

		if( m_AglZ >= 720 )
		{
			m_AglZ = 0;
			Step0Inc();
		}
	}
	
	//　マップ外に出しちゃうー
	private void _StepMove5()
	{
		_MoveSub(0);//　スピード普通ちょい左回り

		if( ChkMapBorderX( 32 ) == true )
		{
			Release();
		}
	}
}
