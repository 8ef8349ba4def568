/*
 * Second head of the stage 6 boss: it moves in step 4 or 5 and switches to a damaged set of steps
 * once HP falls below half. It plays its thunder steps when the body calls StartTunder. It copies
 * the body's flash state and reports its death through StartDamage.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6BossHeadB : wgObjEnemy
{
    public wgObjEnSt6Boss   m_St6Boss = null;
    float                   m_HPBackUp = 0.0f;
    bool                    m_Dmg = false;

    //----------------------------------------------------------------
    public void StartTunder()
    {
        // The body calls this once per sway cycle. It starts a thunder only from the idle step for
        // the current state, 4 before damage and 7 after, so a thunder already running is not
        // restarted.
        if( m_Dmg )
        {
            if( Step0()==7 ) Step0Set(8);
        }
        else
        {
            if( Step0()==4 ) Step0Set(5);
        }
    }

    //----------------------------------------------------------------
    public override void _Init()
    {
        base._Init();
    }

    //----------------------------------------------------------------
    public override void _Step()
    {
        // Steps 4 and 5 both run _StepMove, so the half-HP check also applies during a thunder;
        // steps 6 to 8 are the damaged steps.
        StepDelegate[] func_tbl = { _StepInit
                                    , StepStrike
                                    , StepDamage
                                    , StepDead
                                    , _StepMove
                                    , _StepMove
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                  };
        Step0TblJumpEnemy(func_tbl);
        if( m_St6Boss.m_StepCancel == true ) return;
    }

    //================================================================
    public override void _PostStep()
    {
        if( m_St6Boss )
        {
            m_DyingFlash = m_St6Boss.m_DyingFlash;
            m_Shibire = m_St6Boss.m_Shibire;
            m_ShibireFlash = m_St6Boss.m_ShibireFlash;
        }
        base._PostStep();
    }

    //================================================================
    void _StepInit()
    {
        StepInit();
        m_HPBackUp = m_HP;
    }

    //================================================================
    void _StepMove()
    {
        StepCommon();
        if( m_HPBackUp*0.5 > m_HP )
        {
            // m_Dmg stays set for the rest of the fight, so later thunders use step 8 instead of
            // 5.
            m_Dmg = true;
            Step0Set(6);
        }
    }

    //----------------------------------------------------------------
    public override void GoDead()
    {
        m_St6Boss.StartDamage();
        base.GoDead();
    }
};
