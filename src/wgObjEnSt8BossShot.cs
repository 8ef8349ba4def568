/*
 * Boss projectile that records the ground height on spawn and calls GameMain.AllPlLookOut. Step 4
 * moves it by m_Spd.y until it is above y 300. Step 5 moves it by m_Spd.y until it drops below the
 * ground, then snaps it to ground level. Step 6 runs AttackSub every step.
 */
using UnityEngine;

public class wgObjEnSt8BossShot : wgObjEnShot {

    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
        m_TgtPos.y = StageRoot.Ground;

        GameMain.AllPlLookOut();
    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        // Indices 1 to 3 use StepCommon, and 4 to 6 run the rise, fall and ground attack.
        StepDelegate[] _StepTbl = {
            StepInit,               //STEP_WAIT          = 0 
            StepCommon,             //STEP_STRIKE        = 1 
            StepCommon,             //STEP_DAMAGE        = 2 
            StepCommon,             //STEP_DEAD          = 3 

            _StepUp,
            _StepDown,
            _StepWait,
        };

        Step0TblJumpEnemy(_StepTbl);
    }
    //--------------------------------------------------------------------------
    void _StepUp() {
        AnmSetChk();

        transform.AddPosY(m_Spd.y);

        // Once the shot passes y 300 it moves on to the fall step.
        if (transform.position.y > 300.0f) {
            Step0Inc();
        }
    }
    //--------------------------------------------------------------------------
    void _StepDown() {
        AnmSetChk();

        transform.AddPosY(m_Spd.y);

        if (transform.position.y < StageRoot.Ground) {
            // Snapping to the ground keeps the shot from resting below the ground line before the
            // attack step.
            transform.SetPosY(StageRoot.Ground);
            Step0Inc();
        }
    }
    //--------------------------------------------------------------------------
    void _StepWait() {
        AnmSetChk();

        // AttackSub runs each step while the shot sits on the ground.
        AttackSub();
    }
    //--------------------------------------------------------------------------
}
