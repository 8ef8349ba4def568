/*
 * Drives an enemy right at 1.5 until it crosses x 0, then jumps straight to step 6, skipping step
 * 5. There it brakes by 0.04 per frame until speed falls below -1. It then backs away,
 * accelerating leftward by 0.01 per frame without limit.
 */
using UnityEngine;
using Steamworks;

// 飛行機:戦車
public class wgObjEnSt5G : wgObjEnemy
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
        /*4*/ _StepFoword,
        /*5*/ _StepJump,
        /*6*/ _StepBrake,
        /*7*/ _StepBack,
        };
        Step0TblJumpEnemy(StepTbl);
    }

    private void _StepFoword()
    {
        AnmSetChk();
        m_Spd.x = 1.5f;
        if(transform.position.x > 0.0f)
        {
            Step0Set(6);
            return;
        }
        transform.AddPosX(m_Spd.x);
    }

    // ジャンプ
    private void _StepJump()
    {
        AnmSetChk();
        transform.AddPosX(m_Spd.x);
    }

    // ブレーキ
    private void _StepBrake()
    {
        AnmSetChk();
        m_Spd.x -= 0.04f;
        // From 1.5, braking takes 63 frames to pass -1.
        if(m_Spd.x < -1.0f)
        {
            Step0Inc();
            return;
        }
        transform.AddPosX(m_Spd.x);
    }

    // 後退
    private void _StepBack()
    {
        AnmSetChk();
        m_Spd.x -= 0.01f;
        transform.AddPosX(m_Spd.x);
    }
}
