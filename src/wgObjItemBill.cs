/*
 * Banknote debris that drifts down with random jitter and the shared m_BillWind, lies flickering
 * on the ground, and is released when m_DeadTimer runs out. A player can collect it first. Steps
 * 4–7 are spawn, move, land and collect. Collecting flies the bill into the player's bar and adds
 * 1000 score. isDead starts the countdown and flicker, and SetDamage clears it.
 */
using System;
using UnityEngine;

public class wgObjItemBill : wgObjEnemy
{
	[NonSerialized]
	public wgObjPlayer		m_Player;	//　取ったときに処理を誰がしたかを示す
	
	/// <summary>
	/// Starts at 100 plus a random amount. Its low two bits also set the resting height offset.
	/// </summary>
	private int				m_DeadTimer;
	
	private int				m_Timer;

	private float			m_GroundOfs;
	
	private Vector3			m_PosBackup;
	
	private MeshRenderer	m_MeshRenderer;
	
	public bool				isDead;

	//　初期化時の処理
	public override void _Init()
	{
		base._Init();

		m_DeadTimer = 100+GameMain.GetRandom(50);
		
		m_MeshRenderer = GetComponent<MeshRenderer>();

	}
	
	//　毎Updateの時の処理
	public override void _Step()
	{
	    StepDelegate[] _List = 
	    {
        	new StepDelegate( StepInit ),
         	new StepDelegate( StepStrike ),
         	new StepDelegate( StepDamage ),
         	new StepDelegate( StepDead ),
         	new StepDelegate( _StepInit ),
         	new StepDelegate( _StepMove ),
         	new StepDelegate( _StepLand ),
         	new StepDelegate( _StepGet ),
		};
		
		Step0TblJumpEnemy(_List);		
		
		//　無敵っぽいことをする
		if( isDead )
		{
			m_DeadTimer--;
		
			// Hidden whenever the timer is a multiple of 3, giving a flicker. The bill is released
			// once the timer goes below zero.
			m_MeshRenderer.enabled = ( m_DeadTimer%3 != 0 );
			if( m_DeadTimer < 0 )
			{
				Release();
			}
		}
	}

	//　最初はビルの間にいてね
	private void _StepInit()
	{
		wgTransformExtension.SetPosZ( this.transform, 33.75f );//　ビルと同じ z　なのじゃ

		//　歩く苦悩編
		AnmSetChk(4+GameMain.GetRandom(3));
		
		//　ホリゾンタル反転
		if( GameMain.GetRandom(2) == 0 )
		{
			DFlagHRev = false;
		}
		else
		{
			DFlagHRev = true;		
		}
		
		m_Spd.z = 0;

		Step0Inc();
	}

	//　うぃぃぃ～んて歩くでごわす
	private void _StepMove()
	{
		m_Timer++;

		// A random direction stretched threefold in x is scaled to at most 0.03. It is added with
		// the wind to an acceleration that loses 5% per frame, and speed is damped 5% per frame
		// under 0.02 gravity.
		Vector3 _Spd = new Vector3( GameMain.GetRandomFPM(1), GameMain.GetRandomFPM(1),0 );
		_Spd.x *= 3;
		_Spd = Vector3.Normalize(_Spd)*GameMain.GetRandomF(0.03f);
		
		m_Acc += _Spd+GameMain._GameMain.m_BillWind;
		m_Acc *= 0.95f;
		
		m_Spd.y += -0.02f;
		
		m_Spd += m_Acc;
		m_Spd *= 0.95f;
		
		this.transform.position += m_Spd;

		// 4 + (m_DeadTimer&3), i.e. 4–7, so landed bills rest at slightly different heights.
		m_GroundOfs = 4+(m_DeadTimer&3);
		
		//　落ちた
		if( this.transform.position.y < StageRoot.Ground+m_GroundOfs )
		{
			SetAtb( AtbBit.Shot );	//　銃で攻撃可能だには
			
			// Landing starts the despawn countdown in _Step.
			isDead = true;
			
			m_Spd.y = 0;

			Step0Inc();
		}
	}
	
	//　地面に落ちてる
	private void _StepLand()
	{
		m_Spd *= 0.9f;
		this.transform.position += m_Spd;
		
		wgTransformExtension.SetPosY( this.transform, StageRoot.Ground+m_GroundOfs );//　位置を固定
		
		AnmSetChk(7);
	}
	
	private void _StepGet()
	{
		switch( m_Step1 )
		{
		case 0:
			//　ディレクターの時間
			DFlagHRev = false;
			
			wgTransformExtension.SetPosZ( this.transform, -30 );
			
			BarPlayer _BarPlayer = GameMain.GetBarBase().GetBarPlayer(m_Player.m_PlIndex);
			
			m_PosBackup = _BarPlayer.transform.position;
			
			this.transform.parent = GameMain.GetSubCamera().transform;
			
			// The flight to the bar takes 24 frames, with the offset split evenly.
			m_Timer = 24;
			m_Spd = (m_PosBackup-this.transform.localPosition)*(1.0f/m_Timer);
			m_Spd.z = 0;
			
			Step1Inc();
			break;

		case 1:
			//　吹っ飛ぶ
			wgTransformExtension.AddPos( this.transform, m_Spd.x, m_Spd.y,0 );
			
			m_Timer--;
			if( m_Timer <= 0 )
			{
				this.transform.localPosition = m_PosBackup;
				
				AnmSet(8);
	
				//　アイテムによって上がるスコアが違うからのぉ
				m_Player.AddScore( 1000 );
				
				m_Player.SetWindowSmile();	//　笑顔(小)
				
				Step1Inc();
			}
			break;
		
		case 2:
			//　スコア計算中
			wgTransformExtension.AddLocalPosY( this.transform, m_Spd.y );
			break;
		}
	}
	
	public override void SetDamage(wgObjPlayer Player,float Damage,AtbBit Bit,int Combo=1)
	{
		if( Player == null )
		{
			return;
		}
		
		// m_Timer only counts frames spent in _StepMove. A bill can be collected only after at
		// least 32 of them.
		if( m_Timer < 32 )
		{
			return;
		}
		
		m_Player = Player;
		
		// Collecting cancels the despawn countdown and restores visibility.
		isDead = false;
		m_MeshRenderer.enabled = true;
		
		SetAtb(AtbBit.Player|AtbBit.Hori|AtbBit.Verti|AtbBit.Lasso);
			
		m_Shibire = 0;
		Step0Set( 7 );
	}
}
