/*
 * Upper boss arm: after the intro it waits near its start position, and StartLaser sends it to the
 * laser steps. There it pushes forward while its sway fades, then returns. Positioning works as
 * for the lower arm: step handlers change m_Pos, MoveSub updates the trailing point and sway, and
 * X is mirrored for a flipped sprite.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6BossArmU : wgObjEnSt6BossArmBase
{
    /// <summary>
    /// The values double as indexes into the _Step table; index 7 holds the second laser handler.
    /// </summary>
    public enum Step
    {
        Wait        = 5,
        Laser       = 6,
    }

    //================================================================
    public void StartLaser() {StepSet(Step.Laser);}
    public void StepSet( Step step ) {Step0Set((int)step);}

    //================================================================
    public override void _Init()
    {
        base._Init();
        InitSub();
    }

    //================================================================
    public override void _Step()
    {
        StepDelegate[] func_tbl = { _StepInit
                                    , StepStrike
                                    , StepDamage
                                    , _StepDead
                                    , _StepStart
                                    , _StepWait
                                    , _StepLaser1
                                    , _StepLaser2
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                  };
        Step0TblJumpEnemy(func_tbl);

        MoveSub();
        {
            m_Timer += 0.002f;
            m_Timer -= (int)m_Timer;
            float yrad = m_Timer * 2.0f * Mathf.PI;

            transform.SetPosX( (m_Pos.x + (Mathf.Sin(m_Timer*4.0f*Mathf.PI))*8.0f*m_YureScl)*(m_SpriteRenderer.m_HRev ? -1 : 1) );
            transform.SetPosY( m_Pos.y + (Mathf.Cos(m_Timer*2.0f*Mathf.PI))*8.0f*m_YureScl );
            transform.SetPosZ( m_Pos.z );
        }
    }

    //================================================================
    void _StepInit()
    {
        StepInit();

        m_StartPos.x = -Mathf.Abs( m_StartPos.x );
        // Starting m_Pos at the start position keeps the first frames from drawing at the origin.
        m_Pos = m_StartPos;
    }

    //================================================================
    void _StepStart()
    {
        AnmSetChk();
        m_YureScl = 0.0f;
        // During the intro the arm is held 50 back and 100 up with no sway, ready for Wait to pull
        // it in by 5% per frame.
        m_Pos = m_StartPos + new Vector3(-50.0f,100.0f,0);
    }
    void _StepWait()
    {
        AnmSetChk();
        m_YureSclSpd = 0.01f;
        m_Pos = Vector3.Lerp( m_Pos, m_StartPos, 0.05f );
    }

    //================================================================
    void _StepLaser1()
    {
        AnmSetChk();
        m_YureSclSpd = -0.025f;
        // m_Yobi.w grows by m_Spd.x each frame, so with a non-zero speed the 48-unit forward
        // target keeps moving.
        m_Yobi.w += m_Spd.x;
        m_Pos = Vector3.Lerp( m_Pos, m_StartPos + new Vector3(48.0f+m_Yobi.w,0,0), 0.05f );
    }
    void _StepLaser2()
    {
        AnmSetChk();
        // The sway fades twice as fast as in the first laser step while the arm eases back to its
        // start.
        m_YureSclSpd = -0.05f;
        m_Pos = Vector3.Lerp( m_Pos, m_StartPos, 0.05f );
    }

    //================================================================
}
