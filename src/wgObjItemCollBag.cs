/*
 * Money bag that pops up, falls and bursts into bills. With m_Money set, init spawns 20 bills at
 * once and releases the bag. Otherwise it rises from speed 6 and can be shot or lassoed only while
 * rising. On reaching ground+28 it drops 6 bills and plays its landing animation before release.
 * Each hit scores 10. Every 3 accumulated damage spawns 5 bills and relaunches it, and the third
 * time spawns 20 bills and sends it to step 3.
 */
using System;
using UnityEngine;

public class wgObjItemCollBag : wgObjEnemy
{
	[NonSerialized]
	public wgObjPlayer		m_Player;	//　取ったときに処理を誰がしたかを示す

	private int				m_Timer;
	private float			m_Dmg;
	private int				m_DmgCount;
	public  bool			m_Money;					//　ビル出してるか

	
	private Vector3			m_PosBackup;
	
	//　初期化時の処理
	public override void _Init()
	{
		base._Init();
		
		wgTransformExtension.SetPosZ( this.transform, 34.25f );	//　ゲットアイテム達用のZにいてくれ

		m_Spd.y = 6.0f;	//　持ち上がり分

		//　ビル発生
		if( m_Money == true )
		{
			// Twenty bills in random directions, each with speed 3 plus GetRandomF(3).
			for( int i = 0; i < 20; ++i )
			{
				Vector3	Dir = new Vector3( GameMain.GetRandomFPM(1), GameMain.GetRandomFPM(1), 0 );
				
				Dir = Vector3.Normalize(Dir)*(3+GameMain.GetRandomF(3));
				
				GenBill( Dir, Vector3.zero, false );
			}
			
			Release();
			
			return;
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
         	new StepDelegate( StepDead ),
         	new StepDelegate( _StepInit2 ),
         	new StepDelegate( _StepBound ),
         	new StepDelegate( _StepLand ),
		};
		
		Step0TblJumpEnemy(_List);
	}
	
	//　ぷわー		引き出された後
	private void _StepInit2()
	{		
		AnmSetChk(4);

		_StepSub();
	}
	
	//　うぃぃ
	private void _StepBound()
	{		
		AnmSetChk(5);
		
		_StepSub();
	}

	//　共通
	private void _StepSub()
	{
		// Gravity is 0.15 while rising and 0.075 while falling. A launch at 6 rises for 40 frames
		// and then falls more slowly.
		if( m_Spd.y > 0 )
		{
			SetAtb( AtbBit.Shot );	//　銃で攻撃可能だにー
			SetAtb( AtbBit.Lasso );	//　縄で攻撃可能だにー
			
			m_Spd.y += -0.15f;
		}
		else
		{
			ResetAtb( AtbBit.Shot );
			ResetAtb( AtbBit.Lasso );
			
			m_Spd.y += -0.075f;			
		}
		
		wgTransformExtension.AddPosY( this.transform, m_Spd.y );

		//　地面着地　地面の高さはステージ全体から供給すれば良い　と思う
		if( this.transform.position.y < StageRoot.Ground+28 )
		{
			wgTransformExtension.SetPosY( this.transform, StageRoot.Ground+28 );
	
			m_Shibire = 0;
			
			SetAtb(AtbBit.Player|AtbBit.Hori|AtbBit.Verti|AtbBit.Lasso);

			//　ビル発生							
			for( int i = 0; i < 6; ++i )
			{
				// Bills alternate left and right with a small random vertical part and speed 1–3.
				// They spawn 15 below the bag with isDead set, so their despawn countdown runs
				// from birth.
				Vector3	Dir = new Vector3( ( (i&1)!=0 )?1:-1, GameMain.GetRandomFPM(0.3f), 0 );
				
				Dir = Vector3.Normalize(Dir)*(GameMain.GetRandomF(1.0f)*2.0f+1.0f);
				
				GenBill( Dir, new Vector3(0,-15,0), true );
			}

			Step0Set( 6 );
		}
	}
	
	private void _StepLand()
	{
		AnmSetChk(6);
		
		if( AnmSync() == true )
		{
			Release();
		}
	}
	
	public override void SetDamage(wgObjPlayer Player,float Damage,AtbBit Bit,int Combo=1)
	{
		if( Player == null )
		{
			return;
		}
		
		m_DmgFlash = 1;		//　フラッシュ開始
		m_HitStop = 3;		//　ヒットストップ

		Player.AddScore( 10 );	//  スコア計算もする
		
		SoundManager.StartSound(36874);
		
		//　ダメージ蓄積処理
		m_Dmg += Damage;
		// For example, hits of 2 and 2 give 4: one threshold is counted, 5 bills spawn and 1
		// damage carries over.
		if( m_Dmg >= 3 )
		{
			m_DmgCount++;
			if( m_DmgCount >= 3 )
			{
				//　ビル発生			
				for( int i = 0; i < 20; ++i )
				{
					Vector3	Dir = new Vector3( GameMain.GetRandomFPM(1), GameMain.GetRandomFPM(1), 0 );
					
					Dir = Vector3.Normalize(Dir)*(3+GameMain.GetRandomF(3));
					
					GenBill( Dir, Vector3.zero, false );
				}
					
				SetAtb(AtbBit.Player|AtbBit.Hori|AtbBit.Verti|AtbBit.Lasso);
		
				m_Shibire = 0;
				Step0Set(3);
				
				return;
			}
			else
			{
				//　ビル発生							
				for( int i = 0; i < 5; ++i )
				{
					Vector3	Dir = new Vector3( GameMain.GetRandomFPM(1), GameMain.GetRandomFPM(1), 0 );
					
					Dir = Vector3.Normalize(Dir)*(3.0f);
					
					GenBill( Dir, Vector3.zero, false );
				}
				
				//　減らした分やり直す
				m_Dmg -= 3;
				
				// Relaunches the bag into _StepBound with the same lift as at init.
				m_Spd.y = 6.0f;	//　持ち上がり分
				Step0Set(5);

				AnmSet(5);
			}
		}
	}
	
	/// <summary>
	/// Spawns an ObjItemBill at the bag position plus Ofs and gives it the starting speed and the
	/// isDead state.
	/// </summary>
	private void GenBill( Vector3	Dir, Vector3 Ofs, bool dead = false  )
	{
		GameObject _Bill = ObjGen( "ObjItemBill", transform.position+Ofs, 0 );
		
		wgObjItemBill _BillScr = _Bill.GetComponent<wgObjItemBill>();
		
		 _BillScr.m_Spd = Dir;
		
		 _BillScr.isDead = dead;
	}
}
