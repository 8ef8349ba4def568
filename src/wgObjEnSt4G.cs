/*
 * Moves a flying enemy in short random hops around its start position. The wait step picks a
 * target, _StepMove drifts toward it while m_Timer counts down, and the next wait step chooses
 * step 8 or 9. That choice depends on whether the nearest player is within 160 horizontally.
 */
using UnityEngine;
using Steamworks;

// 飛行機:生死ライン調整用
public class wgObjEnSt4G : wgObjEnemy
{
    private int m_Timer;

    public override void _Init()
    {
        base._Init();
    }
    public override void _Step()
    {
        StepDelegate[] StepTbl = {
        /*0*/ StepInit,
        /*1*/ StepStrike,
        /*2*/ StepDamage,
        /*3*/ StepDead,
        //
        /*4*/ StepCommon,
        /*5*/ _StepWait,
        /*6*/ _StepMove,
        /*7*/ _StepMoveWait,
        /*8*/ StepCommon,
        /*9*/ StepCommon
        };
        Step0TblJumpEnemy(StepTbl);
    }

    private void _StepWait()
    {
        AnmSetChk();

        if(AnmSync())
        {
            // The target is the start position plus a random offset on each axis. Only its side
            // relative to the current position is used: it sets the facing flag and the vertical
            // speed, which is down 0.375 or up 0.75.
            Vector3 Ofs = m_StartPos;
            Ofs.x += GameMain.GetRandomFPM(8.0f);
            Ofs.y += GameMain.GetRandomFPM(8.0f);
            DFlagHRev = Ofs.x < transform.position.x ? true : false;
            m_Spd.x = 1.0f;
            m_Spd.y = Ofs.y < transform.position.y ? -0.375f : 0.75f;
            // The drift lasts 24 frames plus a random extra count.
            m_Timer = 24 + GameMain.GetRandom(24);

            Step0Inc();
        }
    }
    private void _StepMove()
    {
        AnmSetChk();
        XCalcMuki(m_Spd.x);
        transform.AddPosY(m_Spd.y);
        m_Timer--;
        if(m_Timer <= 0)
        {
            Step0Inc();
        }
    }
    private void _StepMoveWait()
    {
        AnmSetChk();
        if(AnmSync())
        {
            Step0Set(GetNearPlLenX() < 160.0f ? 8 : 9);
        }
    }
}
