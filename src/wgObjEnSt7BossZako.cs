/*
 * Drives a boss minion. It flies out along an angle, hovers around a drifting random anchor with a
 * small bob, and dives into an attack when the boss's shared m_ZakoAtk signal turns on. Step 4 is
 * the launch, step 5 the hover and step 6 the attack. The minion adds itself to the boss's static
 * m_ZakoCount the first time its hover animation syncs, and removes itself in GoDead. m_AtkOnOff
 * tracks the signal's previous state so that each off-to-on change of m_ZakoAtk arms m_AtkFlag
 * once.
 */
using UnityEngine;

public class wgObjEnSt7BossZako : wgObjEnemy {

    //--------------------------------------------------------------------------
    public wgObjEnSt7Boss m_St7Boss;
    private Vector3 m_Tgt;
    private Vector3 m_Tgt2;
    private Vector3 m_Tgt3;
    private Vector3 m_TgtOfs;
    private Vector3 m_Pos;
    private float m_Timer;
    private bool m_Count;
    private bool m_AtkFlag;
    private bool m_AtkOnOff;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
        //----
        m_Spd.z = 4.0f;
    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        // Indices 0 to 3 are the shared enemy states, 4 is the launch, 5 the hover and 6 the
        // attack, which matches the Step0Set(5) and Step0Set(6) calls below.
        StepDelegate[] _StepTbl = { StepInit, StepStrike, StepDamage, StepDead, _StepStart, _StepMove, _StepAtk };
        Step0TblJumpEnemy(_StepTbl);
        //----
        if (!wgObjEnSt7Boss.m_ZakoAtk) {
            // Clearing this while the signal is off lets the next rise of m_ZakoAtk arm another
            // attack.
            m_AtkOnOff = false;
        }
        // This is true only on the first step the signal is on, so holding m_ZakoAtk on does not
        // re-arm m_AtkFlag every frame.
        if (!m_AtkOnOff && wgObjEnSt7Boss.m_ZakoAtk) {
            m_AtkOnOff = true;
            m_AtkFlag = true;
        }
    }
    //--------------------------------------------------------------------------
    override public void GoDead() { base.GoDead();
        // m_Count makes the decrement match the single increment in _StepMove, and it is skipped
        // if the minion never registered.
        if (m_Count) {
            m_Count = false;
            wgObjEnSt7Boss.m_ZakoCount--;
        }
    }
    //--------------------------------------------------------------------------
    void _StepStart() {
        AnmSetChk();

        float _sn, _cs;

        // m_Yobi.x is an angle in degrees. Sine drives x and negated cosine drives y, so 0 moves
        // straight down (negative y) and 90 moves toward +x.
        _sn = Mathf.Sin(m_Yobi.x * Mathf.PI / 180.0f);
        _cs = -Mathf.Cos(m_Yobi.x * Mathf.PI / 180.0f);

        transform.AddPosX(_sn * m_Spd.z);
        transform.AddPosY(_cs * m_Spd.z);

        // Speed falls 0.05 per step from the initial 4.0 until it is no longer above 1.0, which
        // takes about 60 steps.
        if (m_Spd.z > 1.0f) {
            m_Spd.z -= 0.05f;
        }

        if (AnmSync()) {
            // A new random anchor target is picked each time the launch animation syncs.
            m_Tgt.x = GameMain.GetRandomFPM(190.0f);
            m_Tgt.y = GameMain.GetRandomF(120.0f) - 20.0f;

            m_Pos.x = transform.position.x;
            m_Pos.y = transform.position.y;

            m_Tgt2.x = transform.position.x;
            // The lerp with t = 0.8 starts the anchor 80% of the way to the current height. For
            // example, a target y of 50 and a current y of 100 give 90.
            m_Tgt2.y = Mathf.Lerp(m_Tgt.y, transform.position.y, 0.8f);
            m_Tgt2.z = 0.0f;

            // m_Tgt3 starts on the anchor so the first hover steps do not jump.
            m_Tgt3 = m_Tgt2;
            transform.SetPosZ(150.0f);

            Step0Inc();
        }
    }
    //--------------------------------------------------------------------------
    void _StepMove() {
        AnmSetChk(5);

        // The phase wraps in [0,1). At 0.02 per step one bob cycle takes 50 steps, with an
        // amplitude of 4.
        m_Timer += 0.02f;
        m_Timer -= (int)m_Timer;

        // The anchor eases toward m_Tgt with separate rates per axis, while m_Pos chases m_Tgt3 at
        // 10% per step.
        m_Tgt2.x = wg.LimitLerp(m_Tgt2.x, m_Tgt.x, 0.03f, 1.0f);
        m_Tgt2.y = wg.LimitLerp(m_Tgt2.y, m_Tgt.y, 0.05f, 2.0f);

        m_Pos = Vector3.Lerp(m_Pos, m_Tgt3, 0.1f);

        transform.SetPosX(m_Pos.x);
        transform.SetPosY(m_Pos.y + Mathf.Sin(m_Timer * 2.0f * Mathf.PI) * 4.0f);

        if (AnmSync()) {
            // The minion registers with the boss only on its first synced hover cycle.
            if (!m_Count) {
                m_Count = true;
                wgObjEnSt7Boss.m_ZakoCount++;
            }

            // An armed attack starts only while m_Pos.y is above -30. Otherwise the flag is
            // dropped and the minion waits for the next rise of the signal.
            if (m_AtkFlag) {
                //----
                if (m_Pos.y > -30.0f) {
                    Step0Set(6);
                    return;
                }
                m_AtkFlag = false;
            }

            AnmSet(5);

            Vector3 _v0 = new Vector3(GameMain.GetRandomFPM(1.0f), GameMain.GetRandomFPM(1.0f), 0.0f);
            _v0 = _v0.normalized;

            // The last offset is reversed, a random unit direction is added, and the result is
            // rescaled to 16, so hover points tend to alternate sides of the anchor. For example,
            // a last offset of (16,0) gives (-1,0); adding (0,1) gives (-0.707,0.707)*16. On the
            // first pass the zero offset normalizes to zero, so only the random direction counts.
            m_TgtOfs.x = -m_TgtOfs.x;
            m_TgtOfs.y = -m_TgtOfs.y;
            m_TgtOfs.z = 0.0f;

            m_TgtOfs = (m_TgtOfs.normalized + _v0).normalized * 16.0f;

            m_Tgt3 = m_Tgt2 + m_TgtOfs;
        }
    }
    //--------------------------------------------------------------------------
    void _StepAtk() {
        AnmSetChk(6);

        // m_Spd.y is applied and then damped by 0.75 each step, so the lunge slows geometrically.
        transform.AddPosY(m_Spd.y);

        m_Spd.y *= 0.75f;

        if (AnmSync()) {
            //----
            m_AtkFlag = false;

            // The hover state restarts from the current spot, with z cleared and a new random x
            // target, so it resumes without a jump.
            m_Pos = transform.position;
            m_Pos.z = 0.0f;

            m_Tgt3 = m_Pos;

            m_Tgt.x = GameMain.GetRandomFPM(190.0f);

            Step0Set(5);
        }
    }
    //--------------------------------------------------------------------------
}
