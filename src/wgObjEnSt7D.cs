/*
 * Moves a carrier enemy right with a slow bob and carries two wgObjEnSt7DSub parts. Each part adds
 * to m_ChildCount on init and subtracts on death. Once the count is zero, the carrier accelerates
 * upward and releases above y 170. When the carrier dies, it forces any part that is still alive
 * into step 3.
 */
using UnityEngine;

public class wgObjEnSt7D : wgObjEnemy {

    //--------------------------------------------------------------------------
    private float m_Timer;
    private Vector3 m_Pos;

    //----
    public wgObjEnSt7DSub m_ChildGun;
    public wgObjEnSt7DSub m_ChildMite;

    /// <summary>
    /// The count is runtime state kept by the sub-parts, so it is excluded from serialization.
    /// </summary>
    [System.NonSerialized]
    public int m_ChildCount;

    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
        //----
    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        StepDelegate[] _StepTbl = { _StepInit, StepCommon, StepDamage, StepCommon, _StepMove, StepCommon };
        Step0TblJumpEnemy(_StepTbl);
    }
    //--------------------------------------------------------------------------
    override public void GoDead() {
        base.GoDead();

        // Parts already in step 3 are skipped. m_Shibire is cleared before the step change.
        if (m_ChildGun && (m_ChildGun.Step0() != 3)) {
            m_ChildGun.m_Shibire = 0;
            m_ChildGun.Step0Set(3);
        }
        if (m_ChildMite && (m_ChildMite.Step0() != 3)) {
            m_ChildMite.m_Shibire = 0;
            m_ChildMite.Step0Set(3);
        }
    }
    //--------------------------------------------------------------------------
    void _StepInit() {
        StepInit();

        // The carrier starts from the x and y of its start position, then m_Pos records the local
        // position without the bob.
        transform.SetPosX(m_StartLocalPos.x);
        transform.SetPosY(m_StartLocalPos.y);

        m_Pos = transform.localPosition;
    }
    //--------------------------------------------------------------------------
    void _StepMove() {
        AnmSetChk();

        m_Pos.x += m_Spd.x;

        // The rest of this step still runs after Release.
        if (m_Pos.x > 288.0f) {
            Release();
        }

        // At 0.0025 per step one bob cycle takes 400 steps. The amplitude 15.5 rounds half to
        // even, giving offsets up to ±16.
        m_Timer += 0.0025f;
        m_Timer -= (int)m_Timer;

        int _dy = Mathf.RoundToInt(Mathf.Sin(m_Timer * Mathf.PI * 2.0f) * 15.5f);

        transform.SetLocalPosX(m_Pos.x);
        transform.SetLocalPosY(m_Pos.y + _dy);

        // m_Yobi adds a constant drift per step. It is applied after the transform is written, so
        // it shows on the next step.
        m_Pos.x += m_Yobi.x;
        m_Pos.y += m_Yobi.y;

        // With no parts left, the rise speeds up 0.01 per step, reaching 1.0 per step after 100
        // steps.
        if (m_ChildCount == 0) {
            m_Spd.y += 0.01f;

            m_Pos.y += m_Spd.y;

            if (transform.position.y > 170.0f) {
                Release();
                //----
                return;
            }
        }
    }
    //--------------------------------------------------------------------------
}
