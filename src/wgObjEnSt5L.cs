/*
 * Drives a jumping enemy. It waits until ChkScrBorderX(48) holds, records its local height and
 * jumps, then walks until local x is below -20. It then jumps again, landing at a fixed local y of
 * 40. Landing is checked only while falling and only when m_Acc.y is nonzero; otherwise the jump
 * step just moves it sideways.
 */
using UnityEngine;
using Steamworks;

// リザードマン
public class wgObjEnSt5L : wgObjEnemy
{
    private float m_LocalY;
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
        /*3*/ StepCommon,
        //
        /*4*/ _StepWait,
        /*5*/ _StepJump,
        /*6*/ _StepMove,
        /*7*/ _StepJump,
        /*8*/ StepCommon
        };
        Step0TblJumpEnemy(StepTbl);
    }
    private void _StepWait()
    {
        AnmSetChk();
        if(ChkScrBorderX(48))
        {
            m_LocalY = transform.localPosition.y;
            Step0Inc();
        }
    }
    private void _StepJump()
    {
        AnmSetChk();
        transform.AddLocalPosX(m_Spd.x);

        if(m_Acc.y != 0.0f)
        {
            m_Spd.y += m_Acc.y;
            transform.AddLocalPosY(m_Spd.y);

            if(m_Spd.y < 0.0f)
            {
                // Checking only on the way down lets the jump begin at or below m_LocalY without
                // ending at once.
                if(transform.localPosition.y < m_LocalY)
                {
                    transform.SetLocalPosY(m_LocalY);
                    Step0Inc();
                }
            }
        }
    }
    private void _StepMove()
    {
        AnmSetChk();
        transform.AddLocalPosX(m_Spd.x);
        if(transform.localPosition.x < -20)
        {
            m_LocalY = 40.0f;
            Step0Inc();
        }
    }
}
