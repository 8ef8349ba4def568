/*
 * Resolves a sub-shot on its first call by testing enemies at a jittered point. On a hit it plays
 * animation 4. On a miss it breaks a background cell and plays animation 3. It releases when
 * BreakCell returns 0, when no background is found, or when AnmSync is true.
 */
using UnityEngine;

// ショットガン
public class wgObjPlShotSGunSub : wgObjPlShot {
	
	public override void _Step() {
		switch(m_Step1){
		case 0:
			Vector3 tppa = transform.position;
			tppa += new Vector3( GameMain.GetRandomFPM(4), GameMain.GetRandomFPM(4), 0 );
			wgObjBG sp = StageRoot.GetBGZ( tppa );
			float ztest2 = (sp == null) ? float.MaxValue : sp.transform.position.z;
			if( ShotAtkEn( new Rect(0,0,8,8), ztest2 , 1.0f , wgObjCharacter.AtbBit.Shot,0 ) ){
				Step1Set(2);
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
			break;
		case 1:
			AnmSetChk(3);
			if( AnmSync() ){
				Release();
				return;
			}
			break;
		case 2:
			AnmSetChk(4);
			if( AnmSync() ){
				Release();
				return;
			}
			break;
		}

	}
}
