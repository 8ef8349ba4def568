/*
 * Debris piece: SetPram sets animation, start speed and vertical gravity; each step damps speed by
 * 5 percent, adds the acceleration and moves, releasing itself when the animation ends.
 */
using UnityEngine;

public class wgObjEffBGB : wgObjEffect {

	int m_Mode;
	int m_Anm;
	int m_YB1;		// No Value.
	int m_YB2;		// No Value.
	int m_YB3;		// No Value.

	public void SetPram( int Mode, int Anm, Vector3 Spd, float Gravity ) {
		m_Mode=Mode;
		m_Anm =Anm;
		m_Spd =Spd;
		m_Acc.y =Gravity;
		DFlagHRev =(GameMain.GetRandom(1)==0);
		DFlagVRev =(GameMain.GetRandom(1)==0);
	}

	public override void _Init() {
		base._Init();
	}
	public override void _Step() {
		AnmSetChk( m_Anm );
		if( AnmSync() ) {
			Release();
		} else {
			m_Spd*=0.95f;
			m_Spd+=m_Acc;
			this.transform.position+=m_Spd;
		}
	}

}
