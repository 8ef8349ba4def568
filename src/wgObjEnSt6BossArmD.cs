/*
 * Lower boss arm: it waits at its start position with a slight sway until the body calls
 * StartPunch or StartDoublePunch. Each of its three punch sequences winds back, shoots forward and
 * returns to Wait. Each frame the step handler changes m_Pos, then MoveSub updates the trailing
 * point and sway. The final position adds the sway and mirrors X for a flipped sprite, so both
 * arms share one negative coordinate range.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6BossArmD : wgObjEnSt6BossArmBase
{
    /// <summary>
    /// Each value is both the step number and the index of its handler in the _Step table.
    /// </summary>
    public enum Step
    {
        Wait        = 5,
        PunchA      = 10,
        PunchB      = 15,
        PunchC      = 20,
    }

    //================================================================
    bool    m_DoublePunchLR = false;

    //================================================================
    public void StepSet( Step step ) {Step0Set((int)step);}
    /// <summary>
    /// The body offers a double punch only when both arms report true here.
    /// </summary>
    public bool ChkDoublePunch(){ return Step0()==(int)Step.Wait; }
    /// <summary>
    /// This does not check the Wait step itself; the body calls ChkDoublePunch on both arms first.
    /// LR true is passed to the left arm and selects its lower, nearer pose.
    /// </summary>
    public void StartDoublePunch( bool LR )
    {
        Step0Set((int)Step.PunchC);
        m_DoublePunchLR = LR;
    }
    public void StartPunch()
    {
        // A punch requested mid-sequence is dropped. Within 140 units of the nearest player in X
        // the low punch A is used, otherwise the arcing punch B.
        if( Step0()!=(int)Step.Wait ) return;
        if( GetNearPlLenX() < 140.0f )
        {
            Step0Set((int)Step.PunchA);
        }
        else
        {
            Step0Set((int)Step.PunchB);
        }
    }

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
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , _StepPunchA
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , _StepPunchB
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , _StepPunchC
                                  };
        Step0TblJumpEnemy(func_tbl);

        MoveSub();
        {
            m_Timer += 0.002f;
            m_Timer -= (int)m_Timer;
            float yrad = m_Timer * 2.0f * Mathf.PI;

            // With the sprite flipped the whole X is negated: m_Pos.x -120 with no sway is drawn
            // at 120.
            transform.SetPosX( (m_Pos.x + (Mathf.Sin(m_Timer*4.0f*Mathf.PI))*8.0f*m_YureScl)*(m_SpriteRenderer.m_HRev ? -1 : 1) );
            transform.SetPosY( m_Pos.y + (Mathf.Cos(m_Timer*2.0f*Mathf.PI))*8.0f*m_YureScl );
            transform.SetPosZ( m_Pos.z );
        }
    }

    //================================================================
    void _StepInit()
    {
        StepInit();

        // Forcing the start X negative places both arms in one coordinate range; the flipped arm
        // is mirrored to the other side when drawn.
        m_StartPos.x = -Mathf.Abs( m_StartPos.x );
    }

    //================================================================
    void _StepStart()
    {
        AnmSetChk();
        m_YureScl = 0.0f;
        // The intro holds the arm 150 units out with no sway. Wait then pulls it in by 5% of the
        // remaining distance per frame while the sway fades back in over 100 frames.
        m_Pos = m_StartPos + new Vector3(-150.0f,0,0);
    }
    void _StepWait()
    {
        AnmSetChk();
        m_YureSclSpd = 0.01f;
        m_Pos = Vector3.Lerp( m_Pos, m_StartPos, 0.05f );
    }

    //================================================================
    void _StepPunchA()
    {
        // m_Step1 walks the sequence: wind back, thrust, overshoot, recover.
        switch( m_Step1 )
        {
        case 0:
            AnmSetChk(10);
            m_Spd.x = 0;
            SoundManager.StartSound( 16509 );
            Step1Inc();
            goto case 1;
        case 1:
            // The wind-up accelerates backward by 0.1 per frame; starting from -120, reaching -400
            // takes about 75 frames.
            m_Spd.x += -0.1f;
            m_Pos.x += m_Spd.x;
            if( m_Pos.x < -400.0f )
            {
                SoundManager.StartSound( 16510 );
                // The thrust starts low and in front at z -10, with the sway zeroed at once and a
                // forward speed of 8.
                m_Pos.y = -40.0f;
                m_Pos.z = -10.0f;
                m_YureSclSpd = -1.0f;
                m_Spd.x = 8.0f;
                Step1Inc();
            }
            break;
        case 2:
            AnmSetChk(11);
            m_Pos.x += m_Spd.x;
            if( m_Pos.x > -180.0f )
            {
                Step1Inc();
            }
            break;
        case 3:
            m_Pos.x += m_Spd.x;
            // Speed drops by 0.5 per frame and stops at -4 (8, 7.5, ..., -3.5, -4), so the fist
            // pulls back steadily. Once the animation syncs, the arm returns to Wait.
            if( m_Spd.x > -4.0f ) m_Spd.x -= 0.5f;
            if( AnmSync() )
            {
                m_Pos.y = m_StartPos.y;
                m_Pos.z = m_StartPos.z;
                StepSet( Step.Wait );
            }
            break;
        }

        AttackSub();
    }

    //================================================================
    void _StepPunchB()
    {
        switch( m_Step1 )
        {
        case 0:
            m_Spd.x = 0;
            Step1Inc();
            SoundManager.StartSound( 16509 );
            goto case 1;
        case 1:
            m_Spd.x += -0.1f;
            m_Pos.x += m_Spd.x;
            if( m_Pos.x < -400.0f )
            {
                SoundManager.StartSound( 16510 );
                // Punch B starts higher, at y 10; m_Spd.y is set here but used only from sub-step
                // 3.
                m_Pos.y = 10.0f;
                m_Pos.z = -10.0f;
                m_YureSclSpd = -1.0f;
                m_Spd.x = 8.0f;
                m_Spd.y = 1.0f;
                Step1Inc();
            }
            break;
        case 2:
            m_Pos.x += m_Spd.x;
            if( m_Pos.x > -160.0f )
            {
                AnmSetChk(15);
                // Past -160 the speed falls by 0.4 per frame. After about 20 frames it turns
                // negative and the fist gets an upward 1.5 to start its drop.
                if( m_Spd.x > -0.0f ) m_Spd.x -= 0.4f;
                if( m_Spd.x < 0.0f )
                {
                    m_Spd.y = 1.5f;
                    Step1Inc();
                }
            }
            break;
        case 3:
            m_Pos.y += m_Spd.y;
            // Gravity is 0.3 per frame: from y 10 with 1.5 upward, the fist rises briefly and
            // passes -60 after about 28 frames.
            m_Spd.y -= 0.3f;
            if( m_Pos.y < -60.0f )
            {
                Step1Inc();
            }
            break;
        case 4:
            AnmSetChk(16);
            // Horizontal drift in the last sub-step happens only when m_Acc.x is non-zero.
            if( m_Acc.x != 0 )
            {
                m_Pos.x += m_Spd.x;
                m_Spd.x += m_Acc.x;
            }
            if( AnmSync() )
            {
                m_Pos.y = m_StartPos.y;
                m_Pos.z = m_StartPos.z;
                StepSet( Step.Wait );
            }
            break;
        }

        AttackSub();
    }

    void _StepPunchC()
    {
        switch( m_Step1 )
        {
        case 0:
            AnmSetChk(20);
            m_Spd.x = 0;
            SoundManager.StartSound( 16509 );
            Step1Inc();
            goto case 1;
        case 1:
            m_Spd.x += -0.1f;
            m_Pos.x += m_Spd.x;
            if( m_Pos.x < -400.0f )
            {
                SoundManager.StartSound( 16510 );
                // The LR arm is placed 10 lower and 0.5 further forward, so the two fists do not
                // share a depth.
                m_Pos.y = m_DoublePunchLR ? -50.0f : -40.0f;
                m_Pos.z = -10.0f;
                m_Pos.z += m_DoublePunchLR ? -0.5f : 0.0f;
                m_YureSclSpd = -1.0f;
                m_Spd.x = 8.0f;
                Step1Inc();
            }
            break;
        case 2:
            AnmSetChk( m_DoublePunchLR ? 21 : 22 );
            m_Pos.x += m_Spd.x;
            // Double punches travel to -20, much further in than single punches, before the impact
            // sound plays.
            if( m_Pos.x > -20.0f )
            {
                SoundManager.StartSound( 16511 );
                Step1Inc();
            }
            break;
        case 3:
            AnmSetChk( m_DoublePunchLR ? 23 : 24 );
            m_Pos.x += m_Spd.x;
            m_Spd.x += m_Acc.x;
            if( AnmSync() )
            {
                m_Pos.y = m_StartPos.y;
                m_Pos.z = m_StartPos.z;
                StepSet( Step.Wait );
            }
            break;
        }

        AttackSub();
    }

    //================================================================
}
