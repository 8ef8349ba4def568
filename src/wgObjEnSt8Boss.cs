/*
 * Stage 8 boss whose step table uses the shared states 0 to 3 and _StepRun at indices 6 and 10,
 * with every other index on StepCommon. On death it sets the WGR_BOSS8 Steam achievement, and
 * WGR_STAGE8 too if GameMain.m_isNoMiss is set, before running the base death.
 */
using UnityEngine;

public class wgObjEnSt8Boss : wgObjEnemy {

    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();

    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        StepDelegate[] _StepTbl = {
            StepInit,               //STEP_WAIT          = 0 
            StepStrike,             //STEP_STRIKE        = 1 
            StepDamage,             //STEP_DAMAGE        = 2 
            StepDead,               //STEP_DEAD          = 3 

            StepCommon,
            StepCommon,

            _StepRun,
            StepCommon,

            StepCommon,
            StepCommon,

            _StepRun,
            StepCommon,
            StepCommon,
        };

        Step0TblJumpEnemy(_StepTbl);

    }
    //--------------------------------------------------------------------------
    override public void GoDead() {
        // The achievements are set before base.GoDead runs.
        Steamworks.SteamUserStats.SetAchievement("WGR_BOSS8");

        if (GameMain.m_isNoMiss) {
            Steamworks.SteamUserStats.SetAchievement("WGR_STAGE8");
        }

        base.GoDead();
    }
    //--------------------------------------------------------------------------
    void _StepWait() {
        AnmSetChk();
    }
    //--------------------------------------------------------------------------
    void _StepRun() {
        AnmSetChk();

        XCalcMuki(m_Spd.x);
        // When the screen-border check with margin -20 reports true, the horizontal flip flag is
        // toggled.
        if (ChkScrBorderMukiX(-20.0f)) {
            DFlagHRev = !DFlagHRev;
        }
    }
}
