/*
 * Boss laser shot: in step 4 of its step table it moves by m_Spd in X and Y each frame, leaving Z
 * unchanged.
 */
using UnityEngine;


//================================================================
//================================================================
//================================================================
public class wgObjEnSt6BossLaser : wgObjEnShot
{
    public override void _Step()
    {
        StepDelegate[] func_tbl = { StepInit
                                    , StepCommon
                                    , StepCommon
                                    , StepCommon
                                    , _StepMove
                                    , StepCommon
                                  };
        Step0TblJumpEnemy(func_tbl);
    }
    void _StepMove()
    {
        transform.AddPosX( m_Spd.x );
        transform.AddPosY( m_Spd.y );
    }
};
