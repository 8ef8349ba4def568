using UnityEngine;

//==============================================================
// 大ボス本体
//==============================================================
public class wgObjEnSt3Boss : wgObjEnemy
{
    public wgObjEnemy m_ObjBody;

    private int m_Timer;
    private float m_ModeHP;
    private Vector3 m_Tgt;
    private int m_TgtTimer;			// 次のポイントへのタイマー

    private int m_ShotTimer;		// 弾のタイマー
    private int m_ShotNum;			// 弾の数

    wgObjPaletteAnm m_ObjPaletteAnm;

    public override void _Init()
    {
        base._Init();

        m_ObjPaletteAnm = gameObject.GetComponent<wgObjPaletteAnm>();

        transform.SetPosX(5);
        transform.SetPosY(300);
        m_Tgt.y = 64;
    }

    public override void _Step()
    {
        StepDelegate[] Table = {
			_StepInit,
			StepStrike,
			StepDamage,
			_StepDead,
			
			_StepStart,
			
			_StepMove1,
			_StepMove2,
			
			_StepMove3
			
		};
        Step0TblJumpEnemy(Table);

        // ダメージ状態だとダメージのアニメパレットに移行
        m_ObjPaletteAnm.m_Mode = ChkAtb(AtbBit.Anm3) ? wgObjPaletteAnm.MODE.St3_BossFlash : wgObjPaletteAnm.MODE.St3_Boss;
    }

    public override void GoDead()
    {
		#if UNITY_STANDALONE
        Steamworks.SteamUserStats.SetAchievement("WGR_BOSS3");
		if(GameMain.m_isNoMiss)
			Steamworks.SteamUserStats.SetAchievement("WGR_STAGE3");
		#endif
        base.GoDead();
    }

    private void _StepInit()
    {
        StepInit();
        m_ModeHP = m_HP * 0.75f;
    }

    // 討伐処理
    private void _StepDead()
    {
        switch (m_Step1)
        {
            case 0:
                AnmSetChk(13);
                m_ObjBody.AnmSet(3);
                ResetAtb(AtbBit.Anm3);

                m_Spd.x *= 0.9f;
                m_Spd.y *= 0.9f;
                transform.AddPosX(m_Spd.x);
                transform.AddPosY(m_Spd.y);
                if (AnmSync())
                {
                    Step1Inc();
                }
                break;
            case 1:
                AnmSetChk(14);
                transform.AddPosY(m_Spd.y);
                m_Spd.y -= 0.02f;
                if (transform.position.y < -150)
                {
                    Step1Inc();
                }
                break;
            case 2:
                transform.SetPosY(-150);
                AnmSetChk(15);
                break;
        }
    }

    // 開始前
    private void _StepStart()
    {
        AnmSetChk();
        if (AnmSync())
        {
            Step0Inc();
        }
        else
        {
            MoveSub(false);
        }
    }

    // 通常移動
    private void _StepMove1()
    {
        AnmSetChk();
        switch (m_Step1)
        {
            case 0:
                InitShot();
                Step1Inc();
                break;

            case 1:
                if (DriveShot())
                {
                    InitShot();
                }
                break;
        }

        if (CheckMode(1)) return;
        MoveSub();
    }

    // 本体逃げる
    private void _StepMove2()
    {
        switch (m_Step1)
        {
            case 0:
                AnmSetChk();
                if (AnmSync())
                {
                    Step1Inc();
                    return;
                }
                else
                {
                    MoveSub();
                }
                break;

            case 1:
                if (DriveShot())
                {
                    InitShot();
                    if (GameMain.GetRandom(2) == 0)
                    {
                        AnmSet(8);
                        Step1Inc();
                    }
                    return;
                }
                else
                {
                    MoveSub();
                }
                break;

            case 2:
                if (AnmSync())
                {
                    Step1Set(1);
                    return;
                }
                else
                {
                    m_Spd.x *= 0.9f;
                    m_Spd.y *= 0.9f;
                    transform.AddPosX(m_Spd.x);
                    transform.AddPosY(m_Spd.y);
                }
                break;
        }

        if (CheckMode(2)) return;
    }

    // 勝名撃ち出し
    private void _StepMove3()
    {
        switch (m_Step1)
        {
            case 0:
                AnmSetChk();
                if (AnmSync())
                {
                    Step1Inc();
                }
                else
                {
                    MoveSub();
                }
                break;

            case 1:
                AnmSetChk(9);
                // 出し束ねる
                if (ChkAtb(AtbBit.Anm2))
                {
                    float Rot = GameMain.GetRandomF(1)*2*Mathf.PI;
                    Vector3 Pos = new Vector3(Mathf.Sin(Rot), Mathf.Cos(Rot), 0);
                    Vector3 TgtPos = transform.position + Pos * 64;
                    Pos *= -8;
                    Vector3 Scl = new Vector3(0, 0, 0.9f);

                    GameObject Obj = ObjGen("ObjEffNew", TgtPos);
                    wgObjEffNew Inst = Obj.GetComponent<wgObjEffNew>();
                    Inst.SetPram(this, 0, Pos, Scl, 56, 0, 0, 0);
                }

                if (AnmSync())
                {
                    m_ShotTimer = 0;
                    Step1Inc();
                }
                break;

            case 2:
                AnmSetChk(10);
                if (ChkAtb(AtbBit.Anm3))
                {
                    m_Spd.x *= 0.9f;
                    m_Spd.y *= 0.9f;
                    transform.AddPosX(m_Spd.x);
                    transform.AddPosY(m_Spd.y);
                }
                else
                {
                    MoveSub();
                }

                DriveSyoumei();
                break;
        }
    }

    //------------------------------

    // Tgt地点に移動(ランダムターゲット)
    private void MoveSub(bool RandTgt = true)
    {
		if(RandTgt)
		{
			m_TgtTimer ++;
			if(m_TgtTimer > 64)
			{
				m_TgtTimer = 0;
				m_Tgt.x = GameMain.GetRandomFPM(48);
				m_Tgt.y = 64 + GameMain.GetRandomFPM(16);
			}
		}
		
        Vector3 d = m_Tgt - transform.position;

        if (d.x > 0 && m_Spd.x < 2)
        {
            m_Spd.x += 0.0625f;
        }
        if (d.x < 0 && m_Spd.x > -2)
        {
            m_Spd.x -= 0.0625f;
        }
        if (d.y > 0 && m_Spd.y < 1.5f)
        {
            m_Spd.y += 0.0625f;
        }
        if (d.y < 0 && m_Spd.y > -1.5f)
        {
            m_Spd.y -= 0.0625f;
        }

        transform.AddPosX(m_Spd.x);
        transform.AddPosY(m_Spd.y);
    }

    // 撃つタイミングの設定
    static int[] ShotNumTbl = { 4,4,6,6,8,8,10,10 };
    private void InitShot()
    {
        m_ShotTimer = 0;
        m_ShotNum = ShotNumTbl[GameMain.GetGameRank()];
    }

    // ビーム弾発射
    private bool DriveShot()
    {
        m_ShotTimer++;
        if ((m_ShotTimer & 15) == 0 && m_ShotNum != 0)
        {
            Vector3 Pos = new Vector3(GameMain.GetRandomFPM(16), GameMain.GetRandomFPM(16), -1);

            GameObject Obj = ObjGen("ObjEnST3BossShot", Pos);
            Obj.transform.parent = transform;
            Obj.transform.SetLocalPosX(GameMain.GetRandomFPM(16));
            Obj.transform.SetLocalPosY(GameMain.GetRandomFPM(16));
            Obj.transform.SetLocalPosZ(-1);
            wgObjEnShotNormal Inst = Obj.GetComponent<wgObjEnShotNormal>();
            Inst.SetParam(0, Vector3.zero, 1);

            m_ShotNum--;
        }
        return m_ShotTimer > DShibire;
    }

    static int[] SyoumeiGenTbl = { 32768, 36864, 40960, 45056, 49152, 53248, 57344, 65535 };
    // 勝名発射
    private void DriveSyoumei()
    {
        m_ShotTimer++;
        if ((m_ShotTimer & 31) == 0 && (GameMain.GetRandom(65535) < SyoumeiGenTbl[GameMain.GetGameRank()]) )
        {
            Vector3 Pos = new Vector3(GameMain.GetRandomFPM(200), 150, -10);

            GameObject Obj = ObjGen("ObjEnST3DBossShot", Pos);
        }
    }

    // モード移行
    private bool CheckMode(int BodyAnm)
    {
        if (m_ModeHP < m_HP) return false;

        // 通常移動に移行
        m_ObjBody.AnmSet(BodyAnm);
        m_ModeHP *= 0.5f;

        m_TgtTimer = 0;
        m_Tgt = transform.position;
        m_Spd.x = transform.position.x > 0 ? -3 : 3;
        m_Tgt.x += m_Spd.x * 20;
        m_ShotNum = 0;

        Step0Inc();
        return true;
    }
}

//==============================================================
// 大ボス本体の弾
//==============================================================
public class wgObjEnSt3BossShot : wgObjEnShotNormal
{
    public override void _Init()
    {
        base._Init();
        m_TgtPos.y = StageRoot.Ground;
        GameMain.AllPlLookOut();
    }

    public override void _Step()
    {
        StepDelegate[] Table = {
			StepInit,
			StepCommon,
			StepCommon,
			StepCommon,
			
			_StepMove,
			StepCommon
		};
        Step0TblJumpEnemy(Table);
    }

    void _StepMove()
    {
        AnmSetChk();
		
		transform.AddPosY(m_Spd.y);
        m_Spd.y += m_Acc.y;

        // 接地判定
        if (transform.position.y < StageRoot.Ground)
        {
            transform.SetPosY(StageRoot.Ground);
            Step0Inc();
        }
    }
}

//==============================================================
// 大ボスのしっぽ部分
//==============================================================
public class wgObjEnSt3BossTail : wgObjEnemy
{
	public GameObject m_ObjPrev;	// 直前の節
	public wgObjEnSt3Boss m_ObjBoss;// 本体
	public int m_TailAnm;			// 指定アニメ番号
    public override void _Init()
    {
        base._Init();
        transform.position = m_ObjPrev.transform.position;
    }
	
    public override void _Step()
    {
        StepDelegate[] Table = {
			StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			
			_StepMove
        };
        Step0TblJumpEnemy(Table);
    }

    void _StepMove()
    {
        AnmSetChk(m_TailAnm);
        float x = m_ObjPrev.transform.position.x - transform.position.x;
        float y = m_ObjPrev.transform.position.y - transform.position.y;
        transform.AddPosX(x * 0.5f);
        transform.AddPosY(y * 0.5f);
    }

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
// 勝名３体目
//==============================================================
public class wgObjEnSt3C : wgObjEnemy
{
	float m_HP2;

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
			StepDead,
			
			_StepMove,
			StepCommon
		};
        Step0TblJumpEnemy(Table);
    }

    //------------------------------

    private void _StepInit()
    {
        StepInit();
		m_HP2 = m_HP * 0.5f;
    }

    private void _StepMove()
    {
        StepCommon();
		
        // 出し束ねる
        if (ChkAtb(AtbBit.Anm3))
        {
            ResetAtb(AtbBit.Anm3);
            Vector3 Pos = transform.position + new Vector3(-8, 32, -1);
            GameObject Obj = ObjGen("ObjEnST3CShot", Pos);
			wgObjEnShot Inst = Obj.GetComponent<wgObjEnShot>();
			Inst.m_Spd.x = -0.1f;
			
            Pos = transform.position + new Vector3(8, 32, -1);
            Obj = ObjGen("ObjEnST3CShot", Pos);
			Inst = Obj.GetComponent<wgObjEnShot>();
			Inst.m_Spd.x = 0.1f;
        }
		
		if(m_HP2 >= m_HP)
		{
			Step0Inc();
		}
    }
}

//==============================================================
// 勝名弾
//==============================================================
public class wgObjEnSt3CShot : wgObjEnShot
{
    public override void _Init()
    {
        base._Init();
        m_TgtPos.y = StageRoot.Ground;
        GameMain.AllPlLookOut();
    }

    public override void _Step()
    {
        StepDelegate[] Table = {
			StepInit,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon
		};
        Step0TblJumpEnemy(Table);
    }
}

//==============================================================
// 浮遊する勝名
//==============================================================
public class wgObjEnSt3D : wgObjEnemy
{
    private float m_Timer;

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
			StepDead,
            StepCommon,

            _StepStop,
			_StepWarp,
			_StepAttack
			
		};

        Step0TblJumpEnemy(Table);
    }

    private void _StepStop()
    {
        AnmSetChk();
        MoveSub();
        if (AnmSync())
        {
            // 次のポイントをセット
            m_TgtPos.x = (64 + GameMain.GetRandom(96 - 4)) * (transform.position.x < 0 ? 1 : -1);
            m_TgtPos.y = 32 + GameMain.GetRandom(48);

            m_Spd = (m_TgtPos - transform.position) / 16.0f;
            m_Spd.z = 0;

            Step0Inc();
        }
    }

    private void _StepWarp()
    {
        AnmSetChk();
        transform.position += m_Spd;
        if (AnmSync())
        {
            m_StartPos.y = transform.position.y;
            m_Timer = 0;
            Step0Inc();
        }
    }

    private void _StepAttack()
    {
        AnmSetChk();
        XCalcMuki(m_Spd.x);
        transform.AddPosY(m_Spd.y);

        if (AnmSync())
        {
            m_StartPos.y = transform.position.y;
            m_Timer = 0;
            Step0Set(5);
        }
    }

    //------------------------------

    void MoveSub()
    {
        m_Timer += 1/60.0f;
        m_Timer -= (int)m_Timer;

        transform.SetPosY(m_StartPos.y + Mathf.Sin(m_Timer * Mathf.PI * 2) * 4);
    }
}

//==============================================================
// 浮遊する勝名の弾
//==============================================================
public class wgObjEnSt3DShot : wgObjEnShot
{
    public override void _Init()
    {
        base._Init();
        m_TgtPos.y = StageRoot.Ground;
        GameMain.AllPlLookOut();
    }

    public override void _Step()
    {
        StepDelegate[] Table = {
			StepInit,
			StepCommon,
			StepCommon,
			StepCommon,
			
			_StepMove,
			StepCommon
		};
        Step0TblJumpEnemy(Table);
    }

    void _StepMove()
    {
        AnmSetChk();

        transform.AddPosY(-16);

        // 接地判定
        if (transform.position.y < StageRoot.Ground)
        {
            transform.SetPosY(StageRoot.Ground);
            Step0Inc();
        }
    }
}
