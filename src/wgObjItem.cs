/*
 * A power-up or bonus item that pops upward, hovers, and when a player hits it flies into that
 * player's HUD bar to grant score, a gun or a bomb. _Step dispatches through a delegate table
 * indexed by m_Step0. Indices 0–3 are the shared enemy steps and 4–6 are this item's launch, rise
 * and hover. SetDamage records the collecting player and jumps to step 3, _StepDead, whose m_Step1
 * substeps run the flight and apply the effect. ConvPow items are replaced at init by one of the
 * four gun power-ups at random.
 */
using System;
using UnityEngine;

public class wgObjItem : wgObjEnemy
{
	[NonSerialized]
	public	ItemType		m_ItemType;
	[NonSerialized]
	public	wgObjPlayer		m_Player;	//　取ったときに処理を誰がしたかを示す

	private int				m_Timer;

	private	ItemType[]	ConvPowTbl =
	{
		ItemType.PowSGun,
		ItemType.PowMGun,
		ItemType.PowGGun,
		ItemType.PowLGun,
	};

	// enum型の配列
	private wgObjPlayer.GunType[] _GunTbl = 
	{
		wgObjPlayer.GunType.SGun ,
		wgObjPlayer.GunType.MGun ,
		wgObjPlayer.GunType.GGun ,
		wgObjPlayer.GunType.LGun ,
		 
	};

	/// <summary>
	/// Sixteen-frame bob pattern read with m_Timer&amp;15: up 1 for five frames, level, down 1 for
	/// five frames, level.
	/// </summary>
	private static float[]			_YOfsTbl = { 0,0,1,1,1,1,1,0,0,0,-1,-1,-1,-1,-1,0 };	//　浮遊動作
	private Vector3					m_PosBackup;

	/// <summary>
	/// Indexed by (int)ItemType-1, so Bonus500..Bonus5000 must be enum values 1–4 in this order.
	/// </summary>
	private static int[]			_ScoreTbl = { 500,1000,1500,5000 };
	
	//　初期化時の処理
	public override void _Init()
	{
		base._Init();
		wgTransformExtension.SetPosZ( this.transform, 34 );	//　ゲットアイテム達用のZにいてくれ
		//　変身用、変身対象を取得してくれー
		if( m_ItemType == ItemType.ConvPow )
		{
			m_ItemType = ConvPowTbl[GameMain.GetRandom(ConvPowTbl.Length)];
		}

	}
	
	//　毎Update前に処理する
	public override void _PriStep()
	{
		base._PriStep();

		// Uses the low bits of SystemTimer: attribute 0 on three frames of every four. On the
		// fourth frame it alternates between -2 and -1 through bit 2; for example, timer 4 gives
		// -2 and timer 8 gives -1.
		if( ( GameMain.SystemTimer & 3 ) != 0 )
		{
			m_SpriteRenderer.m_Atb = 0;
		}
		else if( ( GameMain.SystemTimer & 4 ) != 0 )
		{
			m_SpriteRenderer.m_Atb = -2;
		}
		else
		{
			m_SpriteRenderer.m_Atb = -1;
		}
	}

	//　毎Updateの時の処理
	public override void _Step()
	{
	    StepDelegate[] _List = 
	    {
        	new StepDelegate( StepInit ),
         	new StepDelegate( StepStrike ),
         	new StepDelegate( StepDamage ),
         	new StepDelegate( _StepDead ),
         	new StepDelegate( _StepInit2 ),
         	new StepDelegate( _StepUp ),
         	new StepDelegate( _StepWait ),
		};
		
		Step0TblJumpEnemy(_List);
	}

	//　初期化2
	private void _StepInit2()
	{
		AnmSetChk( (int)m_ItemType );
		
		// Speed drops by 0.157 per frame, so the rise ends at -2.76 about 37 frames later
		// ((3.01+2.76)/0.157).
		m_Spd.y = 3.0117648f;

		Step0Inc();
	}

	//　上昇する
	private void _StepUp()
	{
		m_Spd.y -= 0.15686275f;
			
		wgTransformExtension.AddPosY( this.transform, m_Spd.y );

		if( m_Spd.y <= -2.7607844f )
		{
			ResetAtb( AtbBit.Shot );
			
			// The position where the item starts descending becomes the hover base for _StepWait.
			m_PosBackup = this.transform.localPosition;
			
			m_Timer = 0;

			Step0Inc();
		}
	}

	//　ふわふわしてます
	private void _StepWait()
	{
		m_Timer++;
		
		wgTransformExtension.SetLocalPosY( this.transform, m_PosBackup.y+_YOfsTbl[m_Timer&15] );
	}
	
	private void GetScore( ItemType _ItemType )
	{
		// Animation index is type-1+20, so Bonus500 (value 1) plays animation 20.
		AnmSet( ((int)_ItemType)-1+20 );//　ビルだけ飛ばしてるん
		//　アイテムによって上がるスコアが違うからのぉ
		m_Player.AddScore( _ScoreTbl[(int)_ItemType-1] );
		
		m_Player.SetWindowSmile();	//　笑顔(小)
	}

	//　ゲット時
	private void _StepDead()
	{
		switch( m_Step1 )
		{
		case 0:
			//　ディレクターの時間
			AnmSet( (int)(m_ItemType) );
			wgTransformExtension.SetPosZ( this.transform, -30 );
			
			BarPlayer BarPlayer = GameMain.GetBarBase().GetBarPlayer(m_Player.m_PlIndex);
				
			m_PosBackup = BarPlayer.transform.position;
			
			// The item is reparented to the sub camera and its offset to the bar is split into 16
			// equal steps. After the 16 frames it snaps to m_PosBackup.
			this.transform.parent = GameMain.GetSubCamera().transform;
			
			m_Timer = 16;
			m_Spd = (m_PosBackup-this.transform.localPosition)*(1.0f/m_Timer);
			m_Spd.z = 0;
			
			GameMain.m_StageItemBonus++;
			
			Step1Inc();
			break;

		case 1:
			//　吹っ飛ぶ
			wgTransformExtension.AddPos( this.transform, m_Spd.x, m_Spd.y,0 );
			
			m_Timer--;
			if( m_Timer <= 0 )
			{
				this.transform.localPosition = m_PosBackup;
				
				// Bonus items are not released here. They stay in substep 2, drifting by m_Spd.y
				// each frame.
				if( m_ItemType == ItemType.Bonus500 ||
				    m_ItemType == ItemType.Bonus1000 ||
				    m_ItemType == ItemType.Bonus1500 ||
				    m_ItemType == ItemType.Bonus5000 )
				{
					GetScore(m_ItemType);// スコア計算もする
					Step1Inc();
					break;
				}
				
				switch( m_ItemType )
				{
					case ItemType.PowSGun:
					case ItemType.PowMGun:
					case ItemType.PowGGun:
					case ItemType.PowLGun:
						if (m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis)
						{
							if (GameMain.GetClearType() != GameMain.STAGE_CLEAR_TYPE.Boss)
							{
								GetScore(ItemType.Bonus1000);// スコア計算もする
								Step1Inc();
							}
							// Dolis cannot take guns and gets 1000 points instead; in a boss-clear
							// stage it gets nothing. Return skips Release and leaves the item where
							// it is.
							return;
						}
						else
						{
							SoundManager.StartSound(28688);
							m_Player.SetGun( _GunTbl[((int)m_ItemType)-10], 50);// GetPowerGun
						}
						break;
					case ItemType.PowHatena:
						if (m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis) // 良く考えたらドリスの銃なんぞ強くても AtackPower関数が書いてない上にそこまでいく前に消える　まぁいいか
						{
							if (GameMain.GetClearType() != GameMain.STAGE_CLEAR_TYPE.Boss)
							{
								GetScore(ItemType.Bonus1000);// スコア計算もする
								Step1Inc();
							}
						}
						else
						{
							SoundManager.StartSound(28688);
							// A nonzero GetRandom(4) gives one of the four table guns. Otherwise
							// it gives PGun with an extra sound.
							if (GameMain.GetRandom(4) > 0)
							{
								m_Player.SetGun( _GunTbl[GameMain.GetRandom(_GunTbl.Length)], 50);// GetPowerGun
							}
							else
							{
								SoundManager.StartSound(28689);
								m_Player.SetGun( wgObjPlayer.GunType.PGun, 50);// GetPowerGun
							}
						}
						break;
					case ItemType.Bomb:
						SoundManager.StartSound(47122);
						m_Player.AddBomb();
						break;
				}

				// Reached by guns, bombs and every PowHatena pickup, including Dolis's, unlike the
				// gun case that returns above.
				Release();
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

		m_Player = Player;
		
		// A null player is ignored. Otherwise the attribute bits are set and the item jumps to
		// _StepDead, substep 0.
		SetAtb(AtbBit.Player|AtbBit.Hori|AtbBit.Verti|AtbBit.Lasso);
		
		m_Shibire = 0;
		
		Step0Set(3);
	}
}
