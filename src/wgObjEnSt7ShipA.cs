/*
 * Moves a ship in from x -400 to -150, where it waits m_Yobi.x steps before pushing right at a
 * growing speed until it is released past the map border. The states only move m_TgtPos. Each step
 * m_Pos eases 1% toward it, and the transform adds a ±12 figure-eight sway.
 */
using UnityEngine;

public class wgObjEnSt7ShipA : wgObjEnemy {

    //--------------------------------------------------------------------------
    private float m_Wait;
    //----
    private Vector3 m_Pos;
    //----
    public wgObjBG m_BG;
    //--------------------------------------------------------------------------
    private float m_Timer = 0.25f;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
        m_StartPos.x = -400.0f;
        // The target copies the start position, then only its x is moved to -150.
        m_TgtPos = m_StartPos;
        //----
        m_Pos = m_StartPos;
        m_TgtPos.x = -150.0f;

    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        StepDelegate[] _StepTbl = {
            _StepInit,
            StepCommon,
            StepDamage,
            _StepDead,
            _StepStart,
            _StepWait,
            _StepMove
        };
        Step0TblJumpEnemy(_StepTbl);
        //----
        m_Pos = Vector3.Lerp(m_Pos, m_TgtPos, 0.01f);

        m_Timer += 0.001f;
        m_Timer -= (int)m_Timer;

        // The phase moves 0.001 per step, a 1000-step period. The x term runs at twice the
        // frequency of y, tracing a figure eight.
        transform.SetPosX(m_Pos.x + Mathf.Sin(m_Timer * 4 * Mathf.PI) * 12.0f);
        transform.SetPosY(m_Pos.y + Mathf.Cos(m_Timer * 2 * Mathf.PI) * 12.0f);
    }
    //--------------------------------------------------------------------------
    void _StepDead() {
        AnmSetChk();
        //----
        m_Spd.x += 0.01f;
        // The death fall uses m_Acc.y, which this class does not set. The target keeps moving
        // until the death animation syncs and the ship is released.
        m_Spd.y += m_Acc.y;

        m_TgtPos.x += m_Spd.x;
        m_TgtPos.y += m_Spd.y;
        //---
        if (AnmSync()) {

            Release();
        }
    }
    //--------------------------------------------------------------------------
    void _StepInit() {
        StepInit();
    }
    //--------------------------------------------------------------------------
    void _StepStart() {

        AnmSetChk();

        // The ship advances once its eased position is within 2 units of the target.
        if (Mathf.Abs(m_Pos.x - m_TgtPos.x) < 2.0f) {
            Step0Inc();
        }

        return;
    }
    //--------------------------------------------------------------------------
    void _StepWait() {
        m_Wait++;

        // m_Wait counts steps until it passes m_Yobi.x, then the push right starts at 0.25.
        if (m_Wait > m_Yobi.x) {
            m_Spd.x = 0.25f;

            Step0Inc();

            return;
        }
    }
    //--------------------------------------------------------------------------
    void _StepMove() {

        m_TgtPos.x += m_Spd.x;

        // Acceleration and the release check apply only while the border check with margin -50
        // reports true. The target moves at every step regardless.
        if (ChkMapBorderX(-50)) {
            AnmSetChk();

            m_Spd.x += 0.015f;

            if (ChkMapBorderX(180)) {
                Release();
            }
        }
    }
    //--------------------------------------------------------------------------
}
