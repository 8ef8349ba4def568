/*
 * Lands a shot near m_TgtPos and spawns an ObjPlShotSGunSub there. Then in step 2 it spawns one
 * more sub-shot per call at an offset from OfsTbl while attacking a 32x32 area, until AnmSync is
 * true. Every sub-shot is given this shot's m_Player. m_TblPos carries the table index from one
 * call to the next.
 */
using UnityEngine;

// ショットガン
public class wgObjPlShotSGun : wgObjPlShot {
	int m_TblPos = 0;
	

	/// <summary>
	/// Holds sixteen offsets, with the second eight repeating the first; each lies about 16 to 18
	/// units from the centre.
	/// </summary>
	readonly Vector3[] OfsTbl = new Vector3[] {
		new Vector3( 2,-16, 0),
		new Vector3( 14, 12, 0),
		new Vector3(-16,  2, 0),
		new Vector3( 12,-14, 0),
		new Vector3(-2,  16, 0),
		new Vector3(-14,-12, 0),
		new Vector3( 16, -2, 0),
		new Vector3(-14, 12, 0),
		
		new Vector3( 2,-16, 0),
		new Vector3( 14, 12, 0),
		new Vector3(-16,  2, 0),
		new Vector3( 12,-14, 0),
		new Vector3(-2,  16, 0),
		new Vector3(-14,-12, 0),
		new Vector3( 16, -2, 0),
		new Vector3(-14, 12, 0),
	};
	
	public override void _Step() {
		switch(m_Step1){
		case 0:
			Vector3 tpp = m_TgtPos - transform.position;
			tpp.z = 0.0f;
			float tppt = tpp.magnitude * 0.18f;
			if(tppt > 24){ tppt = 24; }
			tpp.Normalize();
			transform.position += tpp * tppt;
			
			transform.SetPosZ( 10 );
			AnmSetChk(0);
			Step1Inc();
			StepBreak();
			break;
		case 1:
			AnmSetChk(1);
			
			transform.SetPosX( 0.7f*transform.position.x + 0.3f*m_TgtPos.x );
			transform.SetPosY( 0.7f*transform.position.y + 0.3f*m_TgtPos.y );
			transform.SetPosZ( 28 );
			
			if(AnmSync()){
				// Unlike the single shots, the landing point itself is jittered here.
				transform.position = m_TgtPos + new Vector3(GameMain.GetRandomFPM(4), GameMain.GetRandomFPM(4), 0);
				transform.SetPosZ( 36 );
				GameObject sp = ObjGen( "ObjPlShotSGunSub" , transform.position + new Vector3(0,0,0) );
				wgObjPlShot spi = sp.GetComponent<wgObjPlShot>();
				spi.m_Player = m_Player;
				
				// Step 2 advances from this index on each call and wraps 15 back to 0.
				m_TblPos = GameMain.GetRandom(OfsTbl.Length);
				Step1Inc();
				AnmSetChk(2);
				StepBreak();
			}
			break;
		case 2:
			ShotAtkShot( new Rect(0,0,32,32), true );
			
			GameObject sp2 = ObjGen( "ObjPlShotSGunSub" , transform.position + OfsTbl[m_TblPos] );
			wgObjPlShot spi2 = sp2.GetComponent<wgObjPlShot>();
			spi2. m_Player = m_Player;
			m_TblPos++;
			if(m_TblPos >= OfsTbl.Length){ m_TblPos = 0; }
			
			if(AnmSync()){
				Release();
				return;
			}
			break;
		}
	}
}
