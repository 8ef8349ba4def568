/*
 * Moves a shot toward m_TgtPos like the machine-gun shot, then on landing tests a 16x16 enemy area
 * at a jittered point and breaks a background cell on a miss. It enters step 2 whether or not an
 * enemy was hit. Step 2 repeats that test on some calls until AnmSync is true.
 */
using UnityEngine;

public class wgObjPlShotVGun : wgObjPlShot {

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
				transform.position = m_TgtPos;
				transform.SetPosZ( 36 );
				ShotAtkShot( new Rect(0,0,16,16), true );
				Vector3 tppa = transform.position;
				tppa += new Vector3( GameMain.GetRandomFPM(8), GameMain.GetRandomFPM(8), 0 );
				wgObjBG sp = StageRoot.GetBGZ( tppa );
				float ztest2 = (sp == null) ? float.MaxValue : sp.transform.position.z;
				if( !ShotAtkEn( new Rect(0,0,16,16), ztest2 , 1.0f , wgObjCharacter.AtbBit.Shot,1 ) ){
					if(sp != null){
						if( sp.BreakCell(tppa,m_Player) == 0 ){
							Release();
							return;
						}
					}else{
						Release();
						return;
					}
				}
					
				AnmSetChk(2);
				Step1Inc();
				StepBreak();
			}
			break;
			case 2:
			ShotAtkShot( new Rect(0,0,16,16), true );
			// Acts as an if that runs at most once per call. It runs only when the low two bits of
			// SystemTimer XOR m_PlIndex are zero; for example, timer 5 with index 1 gives 4, which
			// passes. Each break only leaves the loop, so the shot still waits on AnmSync below.
			while( m_Player != null && (((GameMain.SystemTimer ^ m_Player.m_PlIndex) & 3) == 0) ){
				Vector3 tppa = transform.position;
				tppa += new Vector3( GameMain.GetRandomFPM(8), GameMain.GetRandomFPM(8), 0 );
				wgObjBG sp = StageRoot.GetBGZ( tppa );
				float ztest2 = (sp == null) ? float.MaxValue : sp.transform.position.z;
				if( !ShotAtkEn( new Rect(0,0,16,16), ztest2 , 1.0f , wgObjCharacter.AtbBit.Shot,1 ) ){
					if(sp != null){
						if( sp.BreakCell(tppa,m_Player) == 0 ){
							break;
						}
					}else{
						break;
					}
				}
			
				break;
			}
			if( AnmSync() ){
				Release();
				return;
			}
			break;
		}
	}
}
