using UnityEngine;

//==============================================================
//
//　第４ステージのボス
//
//==============================================================


//==============================================================
//
//　ボス本体
//
//==============================================================
public class wgObjEnSt4Boss : wgObjEnemy
{
	public wgObjBase m_ObjAshiL;
	public wgObjBase m_ObjAshiR;
	public wgObjBase m_ObjHead;
	public wgObjBase m_ObjHandL;
	public wgObjBase m_ObjHandR;
	
	wgObjPaletteAnm m_ObjPaletteAnm;
	
    private int m_Timer;
	private float m_HP_Mode;
	private float m_HP_Guard;
	private int m_GuardCount;		// ここが１回ガード行ったかカウント
	
    public override void _Init()
    {
        base._Init();
    }

    public override void _Step()
    {
        StepDelegate[] Table = {
			_StepInit,
			StepStrike,
			StepDamage,
			StepCommon,			// 破壊時
			
			_StepStart1,			// 正規の初期処理
			_StepStart2,
			_StepStart3,
			
			_StepMove,		// 上下運動
			_StepAwa,		// 慌てて足の見ない状態にして上下運動
			_StepShot,		// 足が上がった状態で弾を打つ
			_StepGuard		// ガードセット
		};
        Step0TblJumpEnemy(Table);
    }

    public override void GoDead()
    {
		#if UNITY_STANDALONE
        Steamworks.SteamUserStats.SetAchievement("WGR_BOSS4");
		if(GameMain.m_isNoMiss)
			Steamworks.SteamUserStats.SetAchievement("WGR_STAGE4");
		#endif
        base.GoDead();
    }

    private void _StepInit()
    {
        StepInit();
		m_HP_Mode = m_HP / 2;
		m_HP_Guard = m_HP - 64;
    }

	// Palette再設定
	void _StepStart1()
	{
		StepCommon();
		if(AnmSync())
		{
			m_ObjPaletteAnm = gameObject.GetComponent<wgObjPaletteAnm>();
			m_ObjPaletteAnm.Step1Set(1);
			Step0Inc();
		}
	}

    private void _StepStart2()
    {
        StepCommon();
		if(m_ObjPaletteAnm.Step1() == 2)
		{
			Step0Inc();
		}
    }

    private void _StepStart3()
    {
        StepCommon();
		if(AnmSync())
		{
			Step0Inc();
		}
    }

	// 通常運動
    private void _StepMove()
    {
        StepCommon();
		
		if(m_HP_Guard > m_HP)
		{
			m_GuardCount ++;
			m_HP_Guard -= 48;
			Step0Set(10);
		}
		else
		{
			if(AnmSync())
			{
				// たまに弾にとつげき
				if(m_GuardCount >= 2 && GameMain.GetRandom(2) == 0)
					Step0Set(9);
				else
					Step0Set(8);
			}
			_YYure();
		}
    }

    // 足を閉じて
    private void _StepAwa()
    {
        StepCommon();
		if(AnmSync())
			Step0Set(7);
		_YYure();
    }

    // 足を開いて、室伏のように射撃する
    private void _StepShot()
    {
		// ヘッダー部分が一定量下がったら終わり
		switch(Step1())
		{
			case 0:
				if(_YYure())
					Step1Inc();
				break;
			case 1:
				StepCommon();
				
				// 一定高度になったら上がる処理にする
				m_ObjHead.m_PosBackUp.y += m_Acc.z;
				if(m_Acc.z < 0 && m_ObjHead.m_PosBackUp.y <= 0)
				{
					m_ObjHead.m_PosBackUp.y = 0;
					Step0Set(7);
				}
				break;
		}
    }

    // ガード
    private void _StepGuard()
    {
		// アニメが終わったら終わり
        StepCommon();
		if(AnmSync())
		{
			Step0Set(7);
		}
		_YYure();
		_YYure();
    }

	// 上下運動、Animationにしちゃおうぜ \(^o^)/
	// 戻り値が true の時は１周
	bool _YYure()
	{
		m_Timer ++;
		m_Timer &= 0x3F;		// 周り
		float Len = (float)m_Timer/63;	// 0.0f-1.0fになる
		transform.SetPosY(m_StartPos.y - Mathf.Sin(2*Mathf.PI*Len)*5);
		return m_Timer == 48;	// 上がりまで
	}
}


//==============================================================
//
//　ボス足
//
//==============================================================
public class wgObjEnSt4BossAshi : wgObjEnemy
{
	public wgObjEnSt4Boss m_ObjBoss;

    public override void _Init()
    {
        base._Init();
    }

    public override void _Step()
    {
        StepDelegate[] Table = {
			StepInit,
			StepStrike,
			StepDamage,
			_StepDead,

			StepCommon,			// 下がりっぱなし
			StepCommon,			// 上がりっぱなし

			StepCommon,

			_StepFumitsuke1,		// かまち振りおろし
			_StepFumitsuke2			// ななめ横に
		};
        Step0TblJumpEnemy(Table);
    }

    // 死ぬ処理
    private void _StepDead()
    {
        StepCommon();
    }

	// かまち(今ジャンプ)で動く
	private void _StepFumitsuke1()
	{
		if(Step1() == 0)
		{
			AnmSet(7);
			transform.SetPosX((30 * GameMain.GetRandom(4) + 100) * (DFlagHRev ? 1 : -1));
			Step1Inc();
		}
		StepCommon();
	}

	// スライド
	private void _StepFumitsuke2()
	{
		if(Step1() == 0)
		{
			AnmSet(8);
			transform.SetPosX((40 * GameMain.GetRandom(4) + 70) * (DFlagHRev ? 1 : -1));
			Step1Inc();
		}
		StepCommon();
	}
	
	// Bossの玉がヒットすると死ぬ
	public override void _PostStep()
	{
		if(m_ObjBoss)
		{
			m_DmgFlash = m_ObjBoss.m_DmgFlash;
			m_DmgPosWld = m_ObjBoss.m_DmgPosWld;
			
			m_DyingFlash = m_ObjBoss.m_DyingFlash;
			m_Shibire = m_ObjBoss.m_Shibire;
			m_ShibireFlash = m_ObjBoss.m_ShibireFlash;
		}
		
		base._PostStep();
	}
}


//==============================================================
//
//　ステージ４豆粒
//
//==============================================================
public class wgObjEnSt4C : wgObjEnemy
{
    private float m_Timer;
	
    public override void _Init()
    {
        base._Init();
    }

    public override void _Step()
    {
		//--------------------------------------------------
        StepDelegate[] Table = {
			
			_StepInit,
			_StepStrike,
			StepDamage,
			_StepDead,			// 通常死
			
			_StepMove1,			// 画面内に登場
			_StepAttack,		// 攻撃しながら移動
			_StepMove2,			// 画面外へ移動
			
			StepCommon,			// 地上待機
			_StepMove1,			// 画面内に登場
			_StepWait,			// 待機
			_StepAttack,		// 攻撃しながら移動
			_StepMove3
			
			
		};

        //-----------------------------
        Step0TblJumpEnemy(Table);
    }

    private void _StepInit()
    {
		// 必要なXで場所、４箇所
		StepInit();
		
		// 基本的な場所を決める set x,y,z
		if(m_Yobi.x == 0) m_TgtPos.x = -66;
		if(m_Yobi.x == 2) m_TgtPos.x = 66;
		m_TgtPos.y = -80;
		
		// 奥行はずらして MakeメソッドにXに通し番号が入ってる
		m_TgtPos.z = 20;
		
		m_Spd = (m_TgtPos - transform.position)/(2 * 72.0f);

		// 死ぬ前提で現在位置にプレーヤーがいたら、死なない。
		wgObjPlayer Pl = GameMain.GetNearPlayerX(transform.position, 0);
		if(Pl)
		{
			int XID = 1;
			if(Pl.transform.position.x < -35)
				XID = 0;
			if(Pl.transform.position.x > 35)
				XID = 2;
			
			if(XID == m_Yobi.x)
			{
				m_Yobi.z = 1;
				m_HP = 0;
				m_Item = ItemType.Nop;
				m_Score = ScoreType.Score1000;
				
				m_Spd = (m_TgtPos - transform.position)/(1 * 64.0f);
				
				// 所定の位置に移動位置へずらす
				Step0Set(8);		// 弔いモードに移行
				return;
			}
		}
    }

    // 通常死
    private void _StepDead()
    {
		// すごいしょうもないんだけどsetx,yしてそのカラダ弔うことにする
		if(m_Yobi.z != 0)
	        Step0Set(1);
		else
			StepDead();
    }

    // 画面内に登場
    private void _StepMove1()
    {
        AnmSetChk();
		
		transform.position += m_Spd;
		if(AnmSync())
		{
			Step0Inc();
		}
    }

    // 攻撃しながら移動
    private void _StepAttack()
    {
        AnmSetChk();

        if (AnmSync())
        {
			Step0Inc();
        }
		
		AttackSub();
    }

    // 画面外へ移動
    private void _StepMove2()
    {
        AnmSetChk();
		
		transform.position -= m_Spd * 6 / 4;
		if(AnmSync())
		{
			Release();
		}
    }

    // 地上待機
    private void _StepWait()
    {
        AnmSetChk();
		
		wgObjPlayer Pl = GameMain.GetNearPlayerX(transform.position, 0);
		if(Pl && Mathf.Abs(Pl.transform.position.x - transform.position.x) < 40)
		{
			Step0Inc();
			return;
		}
		
        if (AnmSync())
        {
			Step0Set(11);
        }
    }
	
    // 画面から消えるだけ、出現と同じスピード
    private void _StepMove3()
    {
        AnmSetChk();
		
		transform.position -= m_Spd;
		if(AnmSync())
		{
			Release();
		}
    }
	
    // 画面から消えるだけ、出現と同じスピード、スペシャル
    private void _StepStrike()
    {
        AnmSetChk();
		
		transform.position -= m_Spd * 2;
		if(AnmSync())
		{
			Release();
		}
    }
}


//==============================================================
// アーム上の手
//==============================================================
public class wgObjEnSt4E : wgObjEnemy
{
    public override void _Init()
    {
        base._Init();
    }

    public override void _Step()
    {
        StepDelegate[] Table = {
			StepInit,
			StepStrike,
			StepDamage,
			
			StepCommon,

			StepCommon,

		};
        Step0TblJumpEnemy(Table);
    }
	
    public override void GoDead()
    {
        m_PosBackUp = transform.position;
		transform.parent = transform.parent.parent;
		base.GoDead();
    }
}

//==============================================================
//
//　豆粒３つの中心部
//
//==============================================================
public class wgObjEnSt4F : wgObjEnemy
{
    private int m_Timer;
	private float m_HP_Back;
	private float m_PosY_Back;
	
    public override void _Init()
    {
        base._Init();
    }

    public override void _Step()
    {
		//--------------------------------------------------
        StepDelegate[] Table = {
			
			_StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			
			_StepWait,			// ブルブル
			_StepWait1,
			_StepWait2,
			_StepWait3
		};

        //-----------------------------
        Step0TblJumpEnemy(Table);
    }

    private void _StepInit()
    {
        StepInit();
		m_HP_Back = m_HP;
		m_PosY_Back = transform.position.y;
    }

    // 豆粒が死ぬと処理が始まらない
    private void _StepWait()
    {
		AnmSetChk();
    }

    // 豆粒が死ぬとこの処理へ移行
    private void _StepWait1()
    {
		wgObjPaletteAnm ObjPaletteAnm = gameObject.GetComponent<wgObjPaletteAnm>();
		
		m_Timer ++;
		ObjPaletteAnm.m_Mode = wgObjPaletteAnm.MODE.St4_2;
		AnmSetChk();
		transform.SetPosY(m_PosY_Back + ((m_Timer & 0x06) == 0 ? 0 : 1));
		if(m_HP <= m_HP_Back * 2 / 3)
		{
			Step0Inc();
		}
    }
	
    private void _StepWait2()
    {
		AnmSetChk();
		m_Timer ++;
		transform.SetPosY(m_PosY_Back + ((m_Timer & 0x06) == 0 ? 0 : 1));
		if(m_HP <= m_HP_Back * 1 / 3)
		{
			Step0Inc();
		}
    }

    private void _StepWait3()
    {
		AnmSetChk();
		m_Timer ++;
		transform.SetPosY(m_PosY_Back + ((m_Timer & 0x06) == 0 ? 0 : 1));
    }
}
