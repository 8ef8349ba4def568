/*
 * Shared base for the boss's upper and lower arms. MoveSub updates, once per frame, a trailing
 * point that lags the arm and a sway scale that ramps toward 0 or 1. _StepDead supplies a falling
 * motion for the death step.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6BossArmBase : wgObjEnemy
{
    public wgObjEnSt6Boss   m_St6Boss = null;

    public Vector3          m_Offset = Vector3.zero;
    public Vector3          m_Pos = Vector3.zero;
    public float            m_Rad = 0.0f;
    public float            m_Par = 0.0f;
    protected float         m_Timer = 0.0f;
    protected float         m_YureScl = 1.0f;
    protected float         m_YureSclSpd = 0.0f;

    //================================================================
    public override void _PostStep()
    {
        if( m_St6Boss )
        {
        }
        base._PostStep();
    }

    //================================================================
    protected void InitSub()
    {
    }

    //================================================================
    protected void MoveSub()
    {
        // m_Offset moves toward the arm's position by the fraction m_Par each frame but never
        // trails by more than m_Rad; arm segments read it to bend behind the arm.
        m_Offset = Vector3.Lerp( m_Offset, transform.position, m_Par );
        Vector3 ofs = m_Offset - transform.position;
        if( ofs.magnitude > m_Rad )
        {
            m_Offset = transform.position + ofs.normalized * m_Rad;
        }

        // m_YureScl moves by m_YureSclSpd and is clamped to [0,1]. For example, 0.01 takes it from
        // 0 to 1 in 100 frames, and -1 zeroes it at once.
        if( m_YureSclSpd < 0.0f )
        {
            m_YureScl += m_YureSclSpd;
            if( m_YureScl < 0.0f ) m_YureScl = 0.0f;
        }
        if( m_YureSclSpd > 0.0f )
        {
            m_YureScl += m_YureSclSpd;
            if( m_YureScl > 1.0f ) m_YureScl = 1.0f;
        }
    }

    //================================================================
    protected void _StepDead()
    {
        // A dying arm loses its sway over 20 frames and drifts with m_Spd, which m_Acc changes
        // each frame.
        AnmSetChk();
        m_YureSclSpd = -0.05f;
        m_Pos.x += m_Spd.x;
        m_Pos.y += m_Spd.y;
        m_Spd.y += m_Acc.y;
        m_Spd.x += m_Acc.x;
    }
};
