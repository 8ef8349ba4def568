/*
 * Places itself and a ScrollDummy object according to the current Step0, which this class reads
 * but never sets. In step 0 the dummy drifts right. In step 1 the object eases from x -400 toward
 * 0 and the dummy moves twice as far. Step 2 builds a downward speed, and step 3 holds it at
 * -0.15. The dummy moves 1.5 times the vertical speed, and the object's y wraps by 256.
 */
using UnityEngine;

public class wgObjEnSt7NapGake : wgObjEnemy {

    //--------------------------------------------------------------------------
    public GameObject ScrollDummy;
    private float m_ScrollDummyPosX;
    private float m_ScrollDummyPosY;
    //----
    private float m_PosX;
    private float m_PosY;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
        m_PosX = -400.0f;
    }
    //--------------------------------------------------------------------------
    override public void _Step() {

        // Each step value selects its own horizontal or vertical update.
        if (Step0() == 0) {
            m_ScrollDummyPosX += 0.2f;
        }
        if (Step0() == 1) {
            _CalcX();
        }
        if (Step0() == 2) {
            _CalcY();
        }
        if (Step0() == 3) {
            m_Spd.y = -0.15f;
        }

        m_PosY += m_Spd.y;
        m_ScrollDummyPosY += m_Spd.y * 1.5f;

        // The wrap applies only to the object; the dummy's y keeps falling.
        if (m_PosY < -256.0f) {
            m_PosY += 256.0f;
        }

        //----
        transform.SetPosX(m_PosX);
        transform.SetPosY(m_PosY);
        //----
        ScrollDummy.transform.SetPosX(Mathf.Round(m_ScrollDummyPosX));
        ScrollDummy.transform.SetPosY(Mathf.Round(m_ScrollDummyPosY));
    }
    //--------------------------------------------------------------------------
    void _CalcX() {

        // Speed is one thousandth of the remaining distance, capped at 0.1. At -400 this gives
        // 0.4, capped to 0.1; at -50 it gives 0.05. The approach therefore slows near 0, which is
        // clamped as the end point.
        float _spdX = -m_PosX / 1000.0f;

        if (_spdX > 0.1f) {
            _spdX = 0.1f;
        }

        m_PosX += _spdX;

        if (m_PosX > 0.0f) {
            m_PosX = 0.0f;
        }
        else {
            // Once x is clamped at 0, the dummy stops gaining horizontal motion from this step.
            m_ScrollDummyPosX += _spdX * 2.0f;
        }
    }
    //--------------------------------------------------------------------------
    void _CalcY() {
        // Starting from 0, the speed reaches the -0.15 cap after 750 steps.
        m_Spd.y -= 0.0002f;

        if (m_Spd.y < -0.15f) {
            m_Spd.y = -0.15f;
        }
    }
    //--------------------------------------------------------------------------
}
