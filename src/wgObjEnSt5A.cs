/*
 * Brings an enemy in along a fixed diagonal, then sends it off sideways. Init places it back along
 * its path, and the move step runs it forward until it drops below its start height. The back step
 * then accelerates it toward negative x until it is past the map border, where it is released.
 */
using UnityEngine;
using Steamworks;

// 飛行機:生死ライン調整用
public class wgObjEnSt5A : wgObjEnemy
{
    private int m_Timer;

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
        /*5*/ _StepBack
        };
        Step0TblJumpEnemy(StepTbl);
    }

    private void _StepInit()
    {
        StepInit();
        m_Spd.x = 0.5f;
        m_Spd.y = -1.0f;
        // Offsetting by -120 times the speed puts the enemy at (-60, +120) from its start. Falling
        // at 1 per frame, it crosses the start height after just over 120 frames of _StepMove.
        transform.AddPosX(m_Spd.x * -120.0f);
        transform.AddPosY(m_Spd.y * -120.0f);
    }
    private void _StepMove()
    {
        AnmSetChk();
        transform.AddPosX(m_Spd.x);
        transform.AddPosY(m_Spd.y);
        if(transform.position.y < m_StartPos.y)
        {
            m_Spd.x = 0.0f;
            Step0Inc();
        }
    }
    private void _StepBack()
    {
        AnmSetChk();
        // Horizontal speed was zeroed on entry, so it grows more negative each frame and the enemy
        // speeds up.
        m_Spd.x -= 0.005859375f;
        transform.AddPosX(m_Spd.x);
        if(ChkMapBorderX(16))
        {
            Release();
        }
    }
}
