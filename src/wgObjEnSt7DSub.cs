/*
 * Sub-part of a wgObjEnSt7D carrier that registers in the carrier's m_ChildCount when initialised
 * and unregisters in GoDead. This is how the carrier knows when all its parts are gone. Steps 4 to
 * 6 all run the same routine, which only plays the animation.
 */
using UnityEngine;

public class wgObjEnSt7DSub : wgObjEnemy {

    //--------------------------------------------------------------------------
    public int m_Mode;

    public wgObjEnSt7D m_ParentEnemy;

    public bool isDmgCopy = true;
    public bool isShibireCopy = true;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
        // m_ParentEnemy must be assigned before _Init; it is used without a check.
        m_ParentEnemy.m_ChildCount++;
    }
    //--------------------------------------------------------------------------
    override public void _Step() {

        // Indices 4, 5 and 6 all map to _StepMove, so any of those steps behaves the same.
        StepDelegate[] _StepTbl = {
            StepInit,
            StepCommon,
            StepDamage,
            StepCommon,
            _StepMove,
            _StepMove,
            _StepMove,
        };

        Step0TblJumpEnemy(_StepTbl);


    }
    //--------------------------------------------------------------------------
    void _StepMove() {
        AnmSetChk();
    }
    //--------------------------------------------------------------------------
    override public void GoDead() { base.GoDead();
        // This pairs with the increment in _Init, which lets the carrier's count reach zero.
        m_ParentEnemy.m_ChildCount--;
    }
    //--------------------------------------------------------------------------
}
