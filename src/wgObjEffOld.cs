/*
 * Old-style effect: SetPram stores algorithm, animation and raw speed values, _Init turns them
 * into speed, and each step moves by algorithm until the animation ends.
 */
using UnityEngine;

public class wgObjEffOld : wgObjEffect {
	int m_Alg;
	int m_Anm;
	int m_YB1;
	int m_YB2;
	int m_YB3;
	float m_GroundY;

	public void SetPram( wgObjEffect Parent, int Alg, int Anm, int YB1, int YB2, int YB3 ) {
		m_Alg =Alg;
		m_Anm =Anm;
		m_YB1 =YB1;
		m_YB2 =YB2;
		m_YB3 =YB3;
		m_GroundY =StageRoot.Ground;
		if( Parent as wgObjCharacter ) {
			m_GroundY =((wgObjCharacter)Parent).m_StartPos.y;
		}
	}

	public override void _Init() {
		base._Init();
		m_Spd.x =(m_DFlagHRev?-m_YB2:m_YB2)/(256.0f);
		m_Spd.y =-m_YB3 /(256.0f);
	}

	public override void _Step() {
		AnmSetChk( m_Anm );
		if( AnmSync() ) {
			Release();
		} else {
			switch( m_Alg ) {
			// 0x32 and 0x2E move straight, 0x34 adds 0.25 downward each step, and 0x36 also
			// bounces off m_GroundY keeping 75 percent, so -4 below ground becomes 3; other values
			// stay still.
			case 0x32:
			case 0x2E:
				this.transform.AddPos( m_Spd.x, m_Spd.y, 0 );
				break;
			case 0x34:
				m_Spd.y-=0.25f;
				this.transform.AddPos( m_Spd.x, m_Spd.y, 0 );
				break;
			case 0x36:
				m_Spd.y-=0.25f;
				this.transform.AddPos( m_Spd.x, m_Spd.y, 0 );
				if( m_Spd.y < 0 ) {
					if( this.transform.position.y < m_GroundY ) {
						this.transform.SetPosY( m_GroundY );
						m_Spd.y*=-0.75f;
					}
				}
				break;
			}
		}
	}
}
