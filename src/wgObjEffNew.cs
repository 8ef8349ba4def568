/*
 * Particle driven by mode: mode 0 moves with damped speed plus acceleration, 98 adds an upward
 * push while falling below y 0, and 99 adds a repeating wobble; each releases itself when its
 * animation ends.
 */
using UnityEngine;

public class wgObjEffNew : wgObjEffect {

	int m_Mode;
	int m_Anm;
	int m_YB1;
	int m_YB2;
	int m_YB3;
	float m_GroundY;

	int						m_Timer;

	public void SetPram( wgObjEffect Parent, int Mode, Vector3 Spd, Vector3 Acc, int Anm, int YB1, int YB2, int YB3 ) {
		m_Mode =Mode;
		m_Anm =Anm;
		m_YB1 =YB1;
		m_YB2 =YB2;
		m_YB3 =YB3;
		m_Spd =Spd;
		m_Acc.y =Acc.y;
		m_Acc.z =Acc.z;
		// Speed is multiplied by Acc.z every step, so 0 would stop it at once; 0 becomes 0.99.
		if( m_Acc.z == 0 ) {
			m_Acc.z = 0.99f;
		}
		m_GroundY =StageRoot.Ground;
		if( Parent as wgObjCharacter ) {
			m_GroundY =((wgObjCharacter)Parent).m_StartPos.y;
		}
	}

	/// <summary>
	/// Per-step X and Y offsets indexed by m_Timer &amp; 31, so the path repeats every 32 steps.
	/// </summary>
	static int[]	st2Happa_XOFS =new int[] {
		 0, 0, 1, 0, 1, 0, 1, 1,	1, 1, 0, 1, 0, 1, 0, 0,
		 0, 0,-1, 0,-1, 0,-1,-1,   -1,-1, 0,-1, 0,-1, 0, 0,
	};
	static int[]	st2Happa_YOFS =new int[] {
		 1, 1, 0, 1, 0, 1, 0, 0,    0, 0, 0,-1, 0, 0,-1,-1,
		 1, 1, 0, 1, 0, 1, 0, 0,    0, 0, 0,-1, 0, 0,-1,-1,
	};

	//############################################################################
	//		動作.
	//############################################################################
	public override void _Step() {
		switch( m_Mode ) {
		case 0:
			_CommonStep();
			break;
		case 98:		// ライフ回復の親.
			_CommonStep();
			// While moving down below y 0, each step adds 1 to y speed and takes 0.5 from x speed.
			if( m_Spd.y < 0 ) {
				if( this.transform.position.y < 0 ) {
					m_Spd.y+=1;
					m_Spd.x-=0.5f;
				}
			}
			break;
		case 99:
			m_Timer++;
			this.transform.AddPosX( st2Happa_XOFS[m_Timer & 31] );
			this.transform.AddPosY( -st2Happa_YOFS[m_Timer & 31] );
			_CommonStep();
			break;
		}
	}

	void _CommonStep() {
		AnmSetChk( m_Anm );

		m_Spd.x*=m_Acc.z;
		m_Spd.y*=m_Acc.z;
		m_Spd.x+=m_Acc.x;
		m_Spd.y+=m_Acc.y;
		this.transform.AddPosX( m_MFlagHRev?-m_Spd.x:m_Spd.x );
		this.transform.AddPosY( m_Spd.y );
		if( AnmSync() ) {
			Release();
		}
	}

}
