/*
 * Moves a player shot toward m_TgtPos. Step 0 jumps part of the way. Step 1 eases in until AnmSync
 * is true, then lands on the target and tests enemies at a jittered point. An enemy hit leads to
 * step 3; otherwise a background cell is broken and step 2 follows. Each of those steps releases
 * the object once AnmSync is true.
 */
using UnityEngine;

// 通常のマシンガン
public class wgObjPlShotMGun : wgObjPlShot {
	
	public override void _Step() {
		switch(m_Step1){
		case 0:
			Vector3 tpp = m_TgtPos - transform.position;
			tpp.z = 0.0f;
			// Moves 18% of the planar gap, capped at 24: a gap of 100 gives 18.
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
				tppa += new Vector3( GameMain.GetRandomFPM(4), GameMain.GetRandomFPM(4), 0 );
				wgObjBG sp = StageRoot.GetBGZ( tppa );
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
