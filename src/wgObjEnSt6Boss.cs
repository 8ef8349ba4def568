/*
 * Drives the stage 6 boss body: a step table runs the intro and two movement phases, then the body
 * sways along a figure-eight. Recent hits make the sway larger, and StartHakyou makes it faster.
 * In the movement phases MoveSub counts ticks to schedule the upper arms' lasers and the lower
 * arms' punches. It also fires HeadB's StartTunder each time the body rises through local y 0. The
 * parts report back through StartDamage and StartHakyou, and the phase changes once the Cover
 * object is gone.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6Boss : wgObjEnemy
{
    /// <summary>
    /// Phase of the sway, kept in [0,1); one cycle takes 500 frames at normal speed and 250 once
    /// m_HakyouTimer reaches 1.
    /// </summary>
    float   m_Timer = 0;
    float   m_MoveTimer = 0;
    bool    m_LocalYLow = false;
    /// <summary>
    /// Tick counter for the attack schedule: each multiple of 256 is a punch slot, and each value
    /// 128 past one is a laser slot.
    /// </summary>
    int     m_ArmDTimer = 0;
    /// <summary>
    /// Counts laser slots reached after HeadB or the Cover is gone; its low two bits decide whether
    /// an upper arm fires and which one.
    /// </summary>
    int     m_ArmUTimer = 0;
    /// <summary>
    /// m_Damage is a decaying impulse that StartDamage sets to 1; while it is positive it feeds
    /// m_DamageRad, which widens the sway.
    /// </summary>
    float   m_Damage = 0.0f;
    float   m_DamageRad = 0.0f;
    bool    m_Hakyou = false;
    /// <summary>
    /// After StartHakyou this ramps from 0 to 1 in 200 frames, speeding up the sway and widening
    /// its horizontal reach.
    /// </summary>
    float   m_HakyouTimer = 0.0f;
    public wgObjEnSt6BossCover      m_Cover = null;
    public wgObjEnSt6BossArmU       m_ArmUL = null;
    public wgObjEnSt6BossArmU       m_ArmUR = null;
    public wgObjEnSt6BossArmD       m_ArmDL = null;
    public wgObjEnSt6BossArmD       m_ArmDR = null;
    public wgObjEnSt6BossHeadA      m_HeadA = null;
    public wgObjEnSt6BossHeadB      m_HeadB = null;
    public GameObject               m_LightTunoL = null;
    public GameObject               m_LightTunoR = null;
    public GameObject               m_LightHead = null;
    public GameObject               m_LightBody = null;

    //----------------------------------------------------------------
    public override void _Init()
    {
        base._Init();
    }

    //----------------------------------------------------------------
    public override void _Step()
    {
        // Handlers sit at their step numbers: 4 is the intro, 5 moves until the Cover is gone, and
        // 6 moves for the rest of the fight.
        StepDelegate[] func_tbl = { StepInit
                                    , StepStrike
                                    , StepDamage
                                    , StepDead
                                    , _StepStart
                                    , _StepMoveOn
                                    , _StepMoveOff
                                  };
        Step0TblJumpEnemy(func_tbl);
        // When the step handler sets m_StepCancel, the sway update is skipped for this frame.
        if( m_StepCancel == true ) return;

        if( m_Damage > 0.0f )
        {
            // Trace from StartDamage: m_Damage falls 1.0, 0.97, and so on for 34 frames, adding
            // about 1.72 to m_DamageRad in total. After that the radius shrinks by 1% per frame.
            // Repeated hits stack on the current radius.
            m_DamageRad += m_Damage * 0.1f;
            m_Damage -= 0.03f;
            if( m_Damage < 0.0f ) m_Damage = 0.0f;
        }
        else
        {
            m_DamageRad *= 0.99f;
        }

        if( m_Hakyou )
        {
            m_HakyouTimer += 0.005f;
            if( m_HakyouTimer > 1.0f ) m_HakyouTimer = 1.0f;
        }

        m_Timer += 0.002f * (1.0f + m_HakyouTimer);
        // Dropping the integer part keeps m_Timer in [0,1), so the float never grows without
        // bound.
        m_Timer -= (int)m_Timer;

        // X uses twice the frequency of Y, which traces a figure-eight. With m_DamageRad 1.72 and
        // m_HakyouTimer 0 the X reach is 64 × 1.86, about 119 units.
        transform.SetLocalPosX( (Mathf.Sin(m_Timer*4.0f*Mathf.PI)) * (64.0f * (1.0f + m_DamageRad*0.5f + m_HakyouTimer*0.5f)) );
        transform.SetLocalPosY( (Mathf.Sin(m_Timer*2.0f*Mathf.PI)) * (16.0f * (1.0f + m_DamageRad*0.5f)) );
    }

    //----------------------------------------------------------------
    public override void GoDead()
    {
        Steamworks.SteamUserStats.SetAchievement("WGR_BOSS6");

        // The stage achievement is set only if GameMain.m_isNoMiss holds when the boss dies.
        if( GameMain.m_isNoMiss )
        {
            Steamworks.SteamUserStats.SetAchievement("WGR_STAGE6");
        }

        base.GoDead();

        m_LightBody.SetActive( false );
    }

    //----------------------------------------------------------------
    public void StartDamage()
    {
        m_Damage = 1.0f;
    }

    //----------------------------------------------------------------
    public void StartHakyou()
    {
        m_Hakyou = true;
    }

    //================================================================
    void _StepStart()
    {
        AnmSetChk();

        // m_Step1 is the intro sub-step: at 1 the two tuno lights and the head light turn on, and
        // at 2 the body light turns on.
        switch( m_Step1 ) {
        case 1:
            m_LightTunoL.SetActive( true );
            m_LightTunoR.SetActive( true );
            m_LightHead.SetActive( true );
            break;
        case 2:
            m_LightBody.SetActive( true );
            break;
        }

        // When the intro animation syncs, all four arms go to their Wait step and the Cover and
        // HeadB have their Shot and Bomb attributes cleared. The body then moves on to step 5.
        if( AnmSync() )
        {
            m_ArmUL.StepSet( wgObjEnSt6BossArmU.Step.Wait );
            m_ArmUR.StepSet( wgObjEnSt6BossArmU.Step.Wait );
            m_ArmDL.StepSet( wgObjEnSt6BossArmD.Step.Wait );
            m_ArmDR.StepSet( wgObjEnSt6BossArmD.Step.Wait );
            m_Cover.ResetAtb( AtbBit.Shot );
            m_Cover.ResetAtb( AtbBit.Bomb );
            m_HeadB.ResetAtb( AtbBit.Shot );
            m_HeadB.ResetAtb( AtbBit.Bomb );
            Step0Inc();
        }
    }

    //================================================================
    void _StepMoveOn()
    {
        StepCommon();
        MoveSub();

        // A destroyed Unity object compares equal to null, so losing the Cover, or the
        // forced-clear flag, moves to step 6. That step moves the same way but no longer checks
        // this.
        if( m_Cover==null || GameMain.GetForceBossClearFlag())
        {
            Step0Inc();
        }
    }
    void _StepMoveOff()
    {
        StepCommon();
        MoveSub();
    }

    //================================================================
    void MoveSub()
    {
        // In the hakyou state 1.5 is added per frame, so ticks alternate: 1.5 gives one tick and
        // leaves 0.5, then 2.0 gives two. That averages 1.5 ticks per frame.
        m_MoveTimer += m_Hakyou ? 1.5f : 1.0f;
        for( int i=0; i<(m_Hakyou ? 2 : 1); i++ )
        {
            while( m_MoveTimer >= 1.0f )
            {
                m_MoveTimer--;

                m_ArmDTimer++;
                // Laser slots sit halfway between punch slots (m_ArmDTimer 128, 384, 640, ...) and
                // fire only once HeadB or the Cover is destroyed.
                if( ((m_ArmDTimer+128) & 255)==0 )
                {
                    if( m_HeadB==null || m_Cover==null)
                    {
                        m_ArmUTimer++;
                        // With HeadA alive only even counts fire: right on 2, left on 4, right on
                        // 6. Without it every count fires: left, right, right, left, left for
                        // counts 1 to 5.
                        if( m_HeadA==null || (m_ArmUTimer & 1)==0 )
                        {
                            if( (m_ArmUTimer & 2)==0 )
                            {
                                m_ArmUL.StartLaser();
                            }
                            else
                            {
                                m_ArmUR.StartLaser();
                            }
                        }
                    }
                }

                if( (m_ArmDTimer & 255)==0 )
                {
                    bool IsDoublePanch = false;
                    // A double punch is offered only after the Cover is gone, while the player
                    // nearest in X is within 40 units of x 0 and both lower arms are waiting.
                    if( m_Cover==null && (m_ArmDTimer & DShibire)!=0 )
                    {
                        var pl = GetNearPlayerX();
                        if( pl!=null
                            && Mathf.Abs(pl.transform.position.x) < 40.0f
                            && m_ArmDL.ChkDoublePunch() == true
                            && m_ArmDR.ChkDoublePunch() == true
                            )
                        {
                            IsDoublePanch = true;
                        }
                    }

                    // Bits 8 and 9 of the tick count choose the arm: the DShibire pattern punches
                    // with the left arm and the 768 pattern with the right. Either is replaced by
                    // the double punch when one was offered.
                    if( (m_ArmDTimer & 768)==DShibire )
                    {
                        if( IsDoublePanch )
                        {
                            m_ArmDL.StartDoublePunch(true);
                            m_ArmDR.StartDoublePunch(false);
                        }
                        else
                        {
                            m_ArmDL.StartPunch();
                        }
                    }
                    if( (m_ArmDTimer & 768)==768 )
                    {
                        if( IsDoublePanch )
                        {
                            m_ArmDL.StartDoublePunch(true);
                            m_ArmDR.StartDoublePunch(false);
                        }
                        else
                        {
                            m_ArmDR.StartPunch();
                        }
                    }
                }
            }
        }

        // m_LocalYLow remembers whether the body was at or below local y 0, so StartTunder fires
        // once per sway cycle, on the frame the body rises above 0.
        if( transform.localPosition.y > 0.0f )
        {
            if( m_LocalYLow == true )
            {
                m_HeadB.StartTunder();
            }
            m_LocalYLow = false;
        }
        else
        {
            m_LocalYLow = true;
        }
    }

    //================================================================
};
