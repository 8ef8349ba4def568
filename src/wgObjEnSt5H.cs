/*
 * Hops an enemy a random number of times. Init records its starting local y as the landing height
 * and draws m_JumpNum from GetRandom(3). Steps 4 to 6 all share _StepMove, so each finished
 * animation either advances one step or jumps to step 7 when the count is used up. The object is
 * released once it is past the map border by 32.
 */
using UnityEngine;
using Steamworks;

// リザードマン
public class wgObjEnSt5H : wgObjEnemy
{
    private int m_JumpNum;
    public override void _Init()
    {
        base._Init();
    }
    public override void _Step()
    {
        StepDelegate[] StepTbl = {
        /*0*/ _StepInit,
        /*1*/ StepStrike,
        /*2*/ StepDamage,
        /*3*/ StepDead,
        //
        /*4*/ _StepMove,
        /*5*/ _StepMove,
        /*6*/ _StepMove,
        /*7*/ StepCommon
        };
        Step0TblJumpEnemy(StepTbl);

        if(ChkMapBorderX(32))
        {
            Release();
            return;
        }
    }

    private void _StepInit()
    {
        m_TgtPos.y = transform.localPosition.y;
        m_JumpNum = GameMain.GetRandom(3);
        StepInit();
    }

    private void _StepMove()
    {
        AnmSetChk();

        // ジャンプ処理
        float Yg = m_TgtPos.y;
        // Vertical motion applies only while an on-ground or on-floor attribute is set. Speed
        // gains m_Acc.y each frame. Once the enemy is falling and at or below the recorded height,
        // it lands there with speed and acceleration cleared, so later frames leave it still.
        if(ChkAtb(AtbBit.MsOnGround | AtbBit.MsOnFloor))
        {
            SetAtb(AtbBit.CommonJumpDown);
            m_Spd.y += m_Acc.y;
            transform.AddLocalPosY(m_Spd.y);

            if(m_Spd.y <= 0.0f)
            {
                ResetAtb(AtbBit.CommonJumpUp);

                if(transform.localPosition.y <= Yg)
                {
                    ResetAtb(AtbBit.CommonJumpDown);
                    m_Acc.y = 0.0f;
                    m_Spd.y = 0.0f;
                    transform.SetLocalPosY(Yg);
                }
            }
        }
        else
        {
            // 画面上部で地面が無い場合は元の高さに戻す
            if(m_GroundLine != null)
            {
                transform.SetPosY(Yg);
            }
        }

        if(AnmSync())
        {
            // With m_JumpNum 2 the enemy plays steps 4, 5 and 6, then goes to step 7.
            if(m_JumpNum == 0)
            {
                Step0Set(7);
            }
            else
            {
                m_JumpNum--;
                Step0Inc();
            }
        }

    }
}
