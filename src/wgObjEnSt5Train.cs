/*
 * Scrolls the stage train through a run of areas. The table holds init, hold and transition steps
 * for areas 1 to 4, then a final boss placement, and Step0Inc walks them in order. MoveSub eases x
 * toward a target and reports arrival, which drives the patrols and the leftward moves between
 * areas. Every frame _Step also adds a small random shake to StageRoot.Ground, rebuilt from the
 * value saved in _Init, and writes the same offset into m_BG's saved y.
 */
using UnityEngine;
using Steamworks;

public class wgObjEnSt5Train : wgObjEnemy
{
    public wgObjBase m_BG;

    private int m_GroundBackUp;
    private float m_Quake;
    private int m_QuakeTimer;
    /// <summary>
    /// X positions for the train: each Init value is where an area starts, L and R are the patrol
    /// ends, and AriaBoss is the final stop.
    /// </summary>
    private enum ScroolX
    {
        Aria1_Init  =    0,
        Aria2_Init  =   72,
        Aria2_L     =    8,
        Aria2_R     =   72,
        Aria3_Init  = -170,
        Aria3_L     = -360,
        Aria3_R     = -430,
        Aria4_Init  = -760,
        Aria4_R     = -700,
        Aria4_L     = -830,
        AriaBoss    = -1120,
    }

    public override void _Init()
    {
        base._Init();
        m_GroundBackUp = StageRoot.Ground;
    }
    public override void _Step()
    {
        StepDelegate[] StepTbl = {
        /*0*/ _StepInit1,   _StepMove1,   _StepNext1,
        /*1*/ _StepInit2,   _StepMove2,   _StepNext2,
        /*2*/ _StepInit3,   _StepMove3,   _StepNext3,
        /*3*/ _StepInit4,   _StepMove4,   _StepNext4,
        /*4*/ _StepInit5,
        };
        Step0TblJumpEnemy(StepTbl);

        // 針台が僅かに丘を上がる
        m_QuakeTimer++;
        // Every 16 frames a new shake is drawn as 3.5 times two GetRandomF(1) results. It decays
        // by 0.3 a frame to zero, so a shake of 3.5 lasts 12 frames.
        if((m_QuakeTimer & 15) == 0)
        {
            m_Quake = 3.5f * GameMain.GetRandomF(1.0f) * GameMain.GetRandomF(1.0f);
        }
        if(m_Quake > 0)
        {
            m_Quake -= 0.3f;
            if(m_Quake < 0.0f)
            {
                m_Quake = 0.0f;
            }
        }

        // Ground is rebuilt from the backup rather than added to, so the shake never accumulates.
        StageRoot.Ground = m_GroundBackUp + Mathf.RoundToInt(m_Quake);
        m_BG.m_PosBackUp.y = Mathf.RoundToInt(m_Quake);
    }

    // Aria1 初期化処理
    private void _StepInit1()
    {
        m_AnmTblNum = 1;
        Step0Inc();
    }
    private void _StepMove1()
    {
        // 現状、何もしない
    }
    // Aria1 シーン遷移
    private void _StepNext1()
    {
        MoveSub((float)ScroolX.Aria2_L, -1.0f);

        // The step ends when x passes the next area's Init value, while MoveSub still aims at the
        // patrol end beyond it.
        if(transform.position.x < (float)ScroolX.Aria2_Init)
        {
            Step0Inc();
        }
    }

    // Aria2 初期化処理
    private void _StepInit2()
    {
        transform.SetPosX((float)ScroolX.Aria2_Init);
        Step0Inc();
    }
    private void _StepMove2()
    {
        // Sub-step 1 heads to Aria2_L and sub-step 2 to Aria2_R, swapping on arrival so the train
        // patrols between them.
        switch(m_Step1)
        {
        // 戻る
        case 0:
            Step1Inc();
            goto case 1;

        case 1:
            if(MoveSub((float)ScroolX.Aria2_L, -1.0f))
            {
                Step1Set(2);
            }
            break;

        // 行ったり来たり
        case 2:
            if(MoveSub((float)ScroolX.Aria2_R, 1.0f))
            {
                Step1Set(1);
            }
            break;
        }
    }
    private void _StepNext2()
    {
        MoveSub((float)ScroolX.Aria3_L, -1.0f);
        // Speed is applied a second time, so this transition moves at twice MoveSub's rate.
        transform.AddPosX(m_Spd.x);

        if(transform.position.x < (float)ScroolX.Aria3_Init)
        {
            Step0Inc();
        }
    }

    // Aria3 初期化処理
    private void _StepInit3()
    {
        transform.SetPosX((float)ScroolX.Aria3_Init);
        Step0Inc();
    }
    private void _StepMove3()
    {
        // ボス登場前
        switch(m_Step1)
        {
        case 0:
            Step1Inc();
            goto case 1;

        case 1:
            MoveSub((float)ScroolX.Aria3_L, -1.0f);
            // Holds near Aria3_L until wgObjSys.GetIDCount(531) reports zero, then moves on toward
            // Aria3_R.
            if(wgObjSys.GetIDCount(531) ==  0)
            {
                Step1Set(2);
            }
            break;

        case 2:
            MoveSub((float)ScroolX.Aria3_R, -1.0f);
            break;
        }
    }
    private void _StepNext3()
    {
        MoveSub((float)ScroolX.Aria4_L, -1.0f);
        // An extra -1 per frame on top of MoveSub's own movement.
        transform.AddPosX(-1.0f);

        if(transform.position.x < (float)ScroolX.Aria4_Init)
        {
            Step0Inc();
        }
    }

    private void _StepInit4()
    {
        transform.SetPosX((float)ScroolX.Aria4_Init);
        Step0Inc();
    }
    private void _StepMove4()
    {
        switch(m_Step1)
        {
        case 0:
            Step1Inc();
            goto case 1;

        case 1:
            if(MoveSub((float)ScroolX.Aria4_L, -1.0f))
            {
                Step1Set(2);
            }
            break;

        // 行ったり来たり
        case 2:
            if(MoveSub((float)ScroolX.Aria4_R, 1.0f))
            {
                Step1Set(1);
            }
            break;
        }
    }
    private void _StepNext4()
    {
        MoveSub((float)ScroolX.AriaBoss, -1.0f);
        transform.AddPosX(-1.0f);

        if(transform.position.x < (float)ScroolX.AriaBoss)
        {
            Step0Inc();
        }
    }
    private void _StepInit5()
    {
        // This step only sets x and never advances, so the train stays at AriaBoss.
        transform.SetPosX((float)ScroolX.AriaBoss);
    }

    /// <summary>
    /// Speed changes by MaxSpd/60 per frame and is capped at MaxSpd. It is also capped at one
    /// sixtieth of the remaining distance, so the train eases in. Example: heading for 8 at MaxSpd
    /// -1, at x 38 the cap is -0.5. If the target lies the other way, the distance cap overrides
    /// the sign and the train still moves toward it. The method returns true once the rounded
    /// distance is zero.
    /// </summary>
    private bool MoveSub(float TgtPos, float MaxSpd)
    {
        float SpdAcc = MaxSpd / 60;
        float SpdTgt = (TgtPos - transform.position.x) / 60;

        if(MaxSpd < 0)
        {
            m_Spd.x += SpdAcc;
            if(m_Spd.x < MaxSpd)
            {
                m_Spd.x = MaxSpd;
            }
            if(m_Spd.x < SpdTgt)
            {
                m_Spd.x = SpdTgt;
            }
        }
        else
        {
            m_Spd.x += SpdAcc;
            if(m_Spd.x > MaxSpd)
            {
                m_Spd.x = MaxSpd;
            }
            if(m_Spd.x > SpdTgt)
            {
                m_Spd.x = SpdTgt;
            }
        }
        transform.AddPosX(m_Spd.x);

        return Mathf.RoundToInt(TgtPos - transform.position.x) == 0;
    }
}
