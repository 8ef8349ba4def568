/*
 * Makes the stage ground bob gently. A sine offset of ±2.5 with a 200-step cycle, rounded to whole
 * units, is applied to the background and added to the ground height captured at init.
 */
using UnityEngine;

public class wgObjEnSt7Ground : wgObjBase {

    //--------------------------------------------------------------------------
    public wgObjBase m_BG;
    //----
    private int m_GroundBackUp;
    private float m_Timer;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
        // The base ground height is captured once, so the offset each step replaces the last one
        // instead of adding up.
        m_GroundBackUp = StageRoot.Ground;
    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        m_Timer += 0.005f;
        m_Timer -= (int)m_Timer;

        int _dy = Mathf.RoundToInt(Mathf.Sin(m_Timer * Mathf.PI * 2.0f) * 2.5f);

        m_BG.transform.SetLocalPosY(_dy);
        // The background's m_PosBackUp.y is set to the same offset, keeping it in step with the
        // moved transform.
        m_BG.m_PosBackUp.y = _dy;

        StageRoot.Ground = m_GroundBackUp + _dy;
    }
    //--------------------------------------------------------------------------
}
