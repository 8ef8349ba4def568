/*
 * Moves an enemy right from x -250 with a small rounded bob, speeding up past x 0 and releasing
 * past 256. Whenever enough damage has built up since m_HPBackup was recorded, it refreshes the
 * backup and adds to an attack meter. Crossing 1.0 on that meter spawns a dynamite object;
 * otherwise it sprays six bill items.
 */
using UnityEngine;

public class wgObjEnSt7C : wgObjEnemy {

    //--------------------------------------------------------------------------
    private float m_Timer;
    private float m_HPBackup;
    private float m_AtkTimer;
    //----
    private Vector3 m_Pos;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();
    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        // Index 4 is the move state; the other indices use shared enemy routines.
        StepDelegate[] _StepTbl = { _StepInit, StepCommon, StepDamage, StepCommon, _StepMove, StepCommon };
        Step0TblJumpEnemy(_StepTbl);
    }
    //--------------------------------------------------------------------------
    void _StepInit() {
        StepInit();

        transform.SetPosX(-250);
        // m_Pos keeps the position without the bob. The bob is added only when the transform is
        // written, so it never accumulates.
        m_Pos = transform.localPosition;

        m_Spd.x = 1.0f;

        m_HPBackup = m_HP;
    }
    //--------------------------------------------------------------------------
    void _StepMove() {
        AnmSetChk();

        m_Pos.x += m_Spd.x;

        if (m_Pos.x > 0.0f) {
            // Past x 0 the speed grows 0.01 per step, so 1.0 becomes 2.0 after 100 steps.
            m_Spd.x += 0.01f;
        }

        if (m_Pos.x > 256.0f) {
            // The rest of this step still runs after Release.
            Release();
        }

        m_Timer += 0.015f;
        m_Timer -= (int)m_Timer;

        // The phase moves 0.015 per step, about 67 steps per cycle. Mathf.RoundToInt rounds halves
        // to even, so ±2.5 gives offsets from -2 to 2.
        int _dy = Mathf.RoundToInt(Mathf.Sin(m_Timer * Mathf.PI * 2.0f) * 2.5f);

        transform.SetLocalPosX(m_Pos.x);
        transform.SetLocalPosY(m_Pos.y + _dy);

        // Only whole HP values are compared, so the HP must drop by more than 3 whole units. For
        // example, a backup of 20 triggers at an HP of 16.x (20 > 19) but not at 17.
        if ((int)m_HPBackup > (int)m_HP + 3) {
            m_HPBackup = m_HP;
            // Each damage burst adds (random value + 8) / 16 to the meter. With a random value of
            // 0 that is 0.5, so two such bursts reach the dynamite threshold.
            m_AtkTimer += (GameMain.GetRandom(GameMain.GetGameRank()) + 8) / 16.0f;

            if (m_AtkTimer > 1.0f) {
                // Only 1.0 is subtracted, so any surplus on the meter carries over to the next
                // burst.
                m_AtkTimer -= 1.0f;
                GameObject _obj = ObjGen("ObjEnDynamite", transform.position + new Vector3(0.0f, 20.0f, -1.0f));
                wgObjCharacter _ene = _obj.GetComponent<wgObjBase>() as wgObjCharacter;
                _ene.m_Mode = 1;
            }
            else {
                // Each bill is aimed left with a random vertical slope, and its speed is 1 plus
                // twice a random value.
                for (int i = 0; i < 6; i ++) {
                    GameObject _obj = ObjGen("ObjItemBill", transform.position + new Vector3(0.0f, 20.0f, -1.0f));
                    wgObjItemBill _item = _obj.GetComponent<wgObjItemBill>();

                    Vector3 _v0 = new Vector3(-1.0f, GameMain.GetRandomFPM(1.0f), 0.0f);

                    _v0 = Vector3.Normalize(_v0) * (GameMain.GetRandomF(1.0f) * 2.0f + 1.0f);
                    //----
                    _item.m_Spd = _v0;
                }
            }
        }
    }
    //--------------------------------------------------------------------------
}
