/*
 * Plays a looping effect whose animation number is the chosen AnmType value, from 1 to 4.
 */
using UnityEngine;

public class wgObjEnSt7ShipEff : wgObjEffect {

    //--------------------------------------------------------------------------
    public enum AnmType {
        Yoko = 1,
        Naname = 2,
        Maru = 3,
        Hata = 4,
    }

    /// <summary>
    /// Set per instance; the enum value is passed directly as the animation number.
    /// </summary>
    public AnmType m_AnmType;
    //--------------------------------------------------------------------------
    override public void _Init() { base._Init();

    }
    //--------------------------------------------------------------------------
    override public void _Step() {
        AnmSetChk((int)m_AnmType);
    }
}
