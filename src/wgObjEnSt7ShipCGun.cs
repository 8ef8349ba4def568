/*
 * Gun mounted on a wgObjEnSt7ShipC, whose _SetGunStep chooses among its four steps. Step 1 eases
 * toward the nearest player's x offset and maps it to a frame offset from -2 to 2. Step 0 holds
 * the frame for that offset, and step 2 plays the matching shot animation, then returns to step 1.
 * Step 3 shows a fixed dead pose, and the gun copies the ship's dying flash.
 */
using UnityEngine;

public class wgObjEnSt7ShipCGun : wgObjEnemy {

    //--------------------------------------------------------------------------
    public wgObjEnSt7ShipC m_St7ShipC;
    //----
    private Vector3 m_PlPos;
    private float m_TgtAgl;
    private int m_AnmOfs;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init(); }
    //--------------------------------------------------------------------------
    override public void _Step() {

        // This table has no shared enemy states. The indices 0 to 3 match the step values the ship
        // sends.
        StepDelegate[] _StepTbl = {
            _StepWait,
            _StepNerai,
            _StepShot,
            _StepDead,
        };
        Step0TblJumpEnemy(_StepTbl);
    }
    //--------------------------------------------------------------------------
    public override void _PostStep() {
        if (m_St7ShipC) {
            // Only the dying flash is copied from the ship, before the base post-step.
            m_DyingFlash = m_St7ShipC.m_DyingFlash;
        }

        base._PostStep();
    }
    //--------------------------------------------------------------------------
    void _StepWait() {
        AnmSetChk(m_AnmOfs + 4);
    }
    //--------------------------------------------------------------------------
    void _StepNerai() {
        wgObjPlayer _plNear = GameMain.GetNearPlayerX(transform.position, 0.0f);

        // With no player found, the angle and frame are left unchanged.
        if (_plNear) {
            m_PlPos = _plNear.transform.position;

            float dx = _plNear.transform.position.x - transform.position.x;

            // The horizontal offset to the player is smoothed at 5% per step.
            m_TgtAgl = Mathf.Lerp(m_TgtAgl, dx, 0.05f);

            // The offset is divided by 50, rounded and clamped. For example, 120 gives 2.4, which
            // rounds to 2; -60 gives -1.2, which rounds to -1; 200 gives 4, which is clamped to 2.
            // Aim frames are therefore 2 to 6, and shot frames 7 to 11.
            m_AnmOfs = Mathf.RoundToInt(m_TgtAgl / 50.0f);

            m_AnmOfs = Mathf.Max(m_AnmOfs, -2);
            m_AnmOfs = Mathf.Min(m_AnmOfs,  2);

            AnmSetChk(m_AnmOfs + 4);
        }
    }
    //--------------------------------------------------------------------------
    void _StepShot() {
        //--------------------------------------------------------------------------
        AnmSetChk(m_AnmOfs + 9);

        if (AnmSync()) {
            Step0Set(1);
        }
    }
    //--------------------------------------------------------------------------
    void _StepDead() {
        AnmSetChk(12);
    }
    //--------------------------------------------------------------------------
}
