/*
 * Moves a shot toward m_TgtPos with a larger first jump than the machine-gun shot, then attacks
 * with m_TamakeshiRect on landing. If background lies under a jittered point, the shot drifts on a
 * random velocity in step 2 until AnmSync is true. Otherwise it releases at once, and no enemy
 * test is made.
 */
using UnityEngine;

// パワーガン
public class wgObjPlShotPGun : wgObjPlShot {
	

	public override void _Step() {
		switch(m_Step1){
		case 0:
			AnmSetChk(0);
			Vector3 tpp = m_TgtPos - transform.position;
			tpp.z = 0.0f;
			// Uses 25% of the gap, capped at 28: a gap of 80 moves 20.
			float tppt = tpp.magnitude * 0.25f;
			if(tppt > 28){ tppt = 28; }
			tpp.Normalize();
			transform.position += tpp * tppt;
			
			transform.SetPosZ( 10 );
			 Step1Inc();
			StepBreak();
			break;
		case 1:
			AnmSetChk(1);
			
			transform.SetPosX( 0.7f*transform.position.x + 0.3f*m_TgtPos.x );
			transform.SetPosY( 0.7f*transform.position.y + 0.3f*m_TgtPos.y );
			transform.SetPosZ( 28 );
			
			if(AnmSync()){
				transform.position = m_TgtPos;
				transform.SetPosZ( 36 );
				ShotAtkShot( m_TamakeshiRect, true );
				Vector3 tppa = transform.position;
				tppa += new Vector3( GameMain.GetRandomFPM(4), GameMain.GetRandomFPM(4), 0 );
				
				wgObjBG sp = StageRoot.GetBGZ( tppa );
				
				if(sp == null){
					Release();
					return;
				}else{
					m_Spd.x = GameMain.GetRandomFPM(4);
					m_Spd.y = GameMain.GetRandomF(8);
					m_Spd.z = 0;
					m_Spd = Vector3.Normalize( m_Spd );
					// Speed is the product of two GetRandomF(1) draws, times 8, plus 4; two draws
					// of 0.5 give 6.
					m_Spd *= GameMain.GetRandomF(1)*GameMain.GetRandomF(1)*8+4;
					Step1Inc();
					
				}
			}
			break;
		case 2:
			AnmSetChk(2);
			transform.position = transform.position + m_Spd;
			if( AnmSync() ){
				Release();
				return;
			}
			break;
			
		}
		
	}
}
