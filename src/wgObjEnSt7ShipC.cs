/*
 * Large ship with the same 1% ease toward m_TgtPos and ±12 figure-eight sway as the smaller ship.
 * It drives an array of gun objects by setting all their steps together. Step 6 sets the target to
 * (100,40) and, when its animation syncs, moves the guns to step 1 and the ship to step 7. Step 7
 * sweeps the target between -200 and 100, changing animation and setting the guns to step 2 at
 * each turn. Step 3 marks Anm3 once, sets the guns to step 3 and sinks. The palette mode follows
 * Anm3 every step.
 */
using UnityEngine;

public class wgObjEnSt7ShipC : wgObjEnemy {

    //--------------------------------------------------------------------------
    public wgObjEnSt7ShipCGun[] m_ObjGun;

    private float m_Wait;
    //----
    private Vector3 m_Pos;
    //--------------------------------------------------------------------------
    private float m_Timer = 0.25f;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
        // The ship starts off to the upper left at (-300,300).
        m_StartPos.x = -300.0f;
        m_StartPos.y = 300.0f;

        m_TgtPos = m_StartPos;
        //----
        m_Pos = m_StartPos;
    }
    //--------------------------------------------------------------------------
    override public void _Step() {

        // Indices 4 to 7 are wait, the _StepSt73 approach, start and sweep.
        StepDelegate[] _StepTbl = {
            _StepInit,
            StepCommon,
            StepDamage,
            _StepDead,
            _StepWait,
            _StepSt73,
            _StepStart,
            _StepMove
        };
        Step0TblJumpEnemy(_StepTbl);
        //----
        m_Pos = Vector3.Lerp(m_Pos, m_TgtPos, 0.01f);

        m_Timer += 0.001f;
        m_Timer -= (int)m_Timer;

        //----
        transform.SetPosX(m_Pos.x + Mathf.Sin(m_Timer * 4 * Mathf.PI) * 12.0f);
        transform.SetPosY(m_Pos.y + Mathf.Cos(m_Timer * 2 * Mathf.PI) * 12.0f);
        //----
        wgObjPaletteAnm _wgObj = gameObject.GetComponent<wgObjPaletteAnm>();

        _wgObj.m_Mode = (!ChkAtb(AtbBit.Anm3)) ? (wgObjPaletteAnm.MODE.St7_3BossOff) : (wgObjPaletteAnm.MODE.St7_3BossOn);
    }
    //--------------------------------------------------------------------------
    void _StepInit() {
        StepInit();
    }
    //--------------------------------------------------------------------------
    void _StepDead() {
        AnmSetChk();
        //--------
        if (!ChkAtb(AtbBit.Anm3)) {
            SetAtb(AtbBit.Anm3);
            _SetGunStep(3);
        }
        //--------
        if (ChkAtb(AtbBit.Anm2)) {
            m_TgtPos.y -= 1.5f;
        }
        else {
            m_TgtPos.y -= 0.5f;
        }
    }
    //--------------------------------------------------------------------------
    void _StepWait() {

        AnmSetChk();
    }
    //--------------------------------------------------------------------------
    void _StepSt73() {
        AnmSetChk();

        // The target moves 0.12 per step straight toward (100,40). From (-300,300) that is about
        // 477 units, roughly 3980 steps.
        Vector3 _v0 = new Vector3(100.0f - m_TgtPos.x, 40.0f - m_TgtPos.y, 0.0f);
        _v0 = _v0.normalized * 0.12f;

        m_TgtPos.x += _v0.x;
        m_TgtPos.y += _v0.y;
    }
    //--------------------------------------------------------------------------
    void _StepStart() {

        AnmSetChk();

        if (AnmSync()) {
            _SetGunStep(1);

            Step0Inc();
        }

        // These are assigned every step. The target snaps to (100,40) at once, but the drawn
        // position still eases there at 1%.
        m_Spd.x = -1.0f;
        m_TgtPos.x = 100.0f;
        m_TgtPos.y = 40.0f;
    }
    //--------------------------------------------------------------------------
    void _StepMove() {
        // The sign of m_Spd.x gives the sweep direction. The first leftward sweep runs at 1.0, so
        // 100 to -200 takes 300 steps; later sweeps run at ±0.8, about 375 steps.
        if (m_Spd.x < 0.0f) {

            m_TgtPos.x += m_Spd.x;

            if (m_TgtPos.x < -200.0f) {
                AnmSetChk(7);
                _SetGunStep(2);

                m_Spd.x = 0.8f;
            }
        }
        else {
            m_TgtPos.x += m_Spd.x;

            if (m_TgtPos.x > 100.0f) {
                AnmSetChk(8);
                _SetGunStep(2);

                m_Spd.x = -0.8f;
            }
        }
    }
    //--------------------------------------------------------------------------
    private void _SetGunStep(int Step) {
        // Every element must be set; none is checked for null.
        for (int i = 0; i < m_ObjGun.Length; i++) {
            m_ObjGun[i].Step0Set(Step);
        }
    }
    //--------------------------------------------------------------------------
}
