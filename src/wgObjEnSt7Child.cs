/*
 * Follows a parent enemy. It moves to dead step 3 once the parent's step is 3, and after each step
 * it copies the parent's damage flash, dying flash and m_Shibire values, each group controlled by
 * its own flag, before the base post-step runs.
 */
using UnityEngine;

public class wgObjEnSt7Child : wgObjEnemy {

    //--------------------------------------------------------------------------
    public wgObjEnemy m_ParentEnemy;
    public bool isDmgCopy = true;
    public bool isShibireCopy = true;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();

    }
    //--------------------------------------------------------------------------
    override public void _Step() {

        StepDelegate[] _StepTbl = {
            StepInit,
            StepCommon,
            StepDamage,
            StepCommon,
            _StepMove,
        };

        Step0TblJumpEnemy(_StepTbl);

    }
    //--------------------------------------------------------------------------
    void _StepMove() {
        AnmSetChk();

        // The Unity object check skips a missing or destroyed parent, and the child then simply
        // stays in its move state.
        if (m_ParentEnemy && (m_ParentEnemy.Step0() == 3)) {
            Step0Set(3);
        }


    }
    //--------------------------------------------------------------------------
    public override void _PostStep() {
        if (m_ParentEnemy) {
            if (isDmgCopy) {
                m_DmgFlash = m_ParentEnemy.m_DmgFlash;
                m_DmgPosWld = m_ParentEnemy.m_DmgPosWld;
                m_DyingFlash = m_ParentEnemy.m_DyingFlash;
            }
            if (isShibireCopy) {
                m_Shibire = m_ParentEnemy.m_Shibire;
            }
            // m_ShibireFlash is copied whenever a parent exists, whatever the flags say.
            m_ShibireFlash = m_ParentEnemy.m_ShibireFlash;
        }

        // The copies happen before the base post-step, so it sees the parent's values for this
        // frame.
        base._PostStep();
    }
}
