/*
 * Falls by m_Spd.y, which gains m_Acc.y each step. When animation 1 syncs, it spawns an ObjEnST7A
 * at the origin and copies m_Yobi to it. It then parents that object under ID 900, sets its z to
 * 100 and releases itself.
 */
using UnityEngine;

public class wgObjEnSt7ShipC7Agen : wgObjEnemy {

    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();

    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        AnmSetChk(1);

        transform.AddPosY(m_Spd.y);
        m_Spd.y += m_Acc.y;
        //----
        if (AnmSync()) {
            GameObject obj = ObjGen("ObjEnST7A", Vector3.zero);

            wgObjEnSt7A _ene = obj.GetComponent<wgObjEnSt7A>();

            // The spawned enemy receives this object's m_Yobi values.
            _ene.m_Yobi = m_Yobi;

            obj.transform.parent = wgObjSys.GetIDObj(900).transform;
            obj.transform.SetPosZ(100);

            // Returning skips anything more this step after the release.
            Release();
            return;
        }
    }
    //--------------------------------------------------------------------------
}
