/*
 * Armor part of the stage 6 boss: it records its HP at init and leaves its move step once HP falls
 * below half. Its death calls the body's StartDamage. The body checks whether this object still
 * exists to change phase and to unlock the lasers and double punch.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6BossCover : wgObjEnemy
{
    public wgObjEnSt6Boss   m_St6Boss = null;
    float                   m_HPBackUp = 0.0f;

    //----------------------------------------------------------------
    public override void _Init()
    {
        base._Init();
    }

    //----------------------------------------------------------------
    public override void _Step()
    {
        StepDelegate[] func_tbl = { _StepInit
                                    , StepStrike
                                    , StepDamage
                                    , StepDead
                                    , _StepMove
                                    , StepCommon
                                    , StepCommon
                                  };
        Step0TblJumpEnemy(func_tbl);
    }

    //================================================================
    void _StepInit()
    {
        StepInit();
        // This is taken after StepInit, so it holds the starting HP used for the half-HP check.
        m_HPBackUp = m_HP;
    }

    //================================================================
    void _StepMove()
    {
        StepCommon();
        // For example, starting from 100 HP the step advances at 49, moving to step 5, a plain
        // StepCommon step.
        if( m_HPBackUp*0.5 > m_HP )
        {
            Step0Inc();
        }
    }

    //----------------------------------------------------------------
    public override void GoDead()
    {
        m_St6Boss.StartDamage();
        base.GoDead();
    }
};
