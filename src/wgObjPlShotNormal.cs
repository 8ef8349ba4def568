/*
 * Follows the same steps as wgObjPlShotMGun, except the landing attack uses m_TamakeshiRect
 * instead of a fixed 16x16 rect. Step 1 pulls the shot 30% closer each call, so a gap of 50
 * becomes 35 and then 24.5, until AnmSync is true. The landing then tests enemies at a jittered
 * point against the background depth. A hit ends in step 3; a miss breaks a cell and goes to step
 * 2.
 */
using UnityEngine;

// 通常のマシンガン
public class wgObjPlShotNormal : wgObjPlShot {
	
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
				ShotAtkShot( m_TamakeshiRect, true );
				Vector3 tppa = transform.position;
				tppa += new Vector3( GameMain.GetRandomFPM(4), GameMain.GetRandomFPM(4), 0 );
				wgObjBG sp = StageRoot.GetBGZ( tppa );
				// With no background under the point, float.MaxValue is the depth passed on.
				float ztest2 = (sp == null) ? float.MaxValue : sp.transform.position.z;
				if( ShotAtkEn( new Rect(0,0,8,8), ztest2 , 1.0f , wgObjCharacter.AtbBit.Shot,0 ) ){
					Step1Set(3);
				}else{
					if(sp != null){
						if( sp.BreakCell(tppa,m_Player) == 0 ){
							Release();
							return;
						}
					}else{
						Release();
						return;
					}
					Step1Inc();
				}
			}
			break;
		case 2:
			AnmSetChk(2);
			if( AnmSync() ){
				Release();
				return;
			}
			break;
		case 3:
			AnmSetChk(3);
			if( AnmSync() ){
				Release();
				return;
			}
			break;
			
		}
		
	}
}
