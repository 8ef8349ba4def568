//////////////////////////////////////////////////////////////////////
// wgオブジェクト 敵キャラクタ-ボス別 ステージ北東6-2
//////////////////////////////////////////////////////////////////////

using UnityEngine;

//--------------------------------------------------
// コブイチ（ボス2体目本体）
public class wgObjEnSt6_2TyuuBoss : wgObjEnemy {

	private int m_wait;

    //--------------------------------------------------
    // コンストラクタ		
	public wgObjEnSt6_2TyuuBoss() {}

    //--------------------------------------------------
    // 初期化
    public override void _Init() {
        base._Init();
    }

    //--------------------------------------------------
    // 加算
    public override void _Step() {
	    // Step 0 idles. Once the step reaches 1, the cycle is: step 1 waits, step 2 rises 0.5 per
	    // frame until y passes 80, step 3 waits, step 4 sinks 0.3 per frame until y is below -32,
	    // then back to step 1.
	    switch (Step0()) {
	    case 0:
			break;
		case 1:
			// m_wait starts at 0, so the first pass through step 1 decrements it to -1 and
			// advances on that same frame; only later passes wait the 80 frames set on landing.
			m_wait -= 1;
			if(m_wait <= 0) {
				SoundManager.StartSound(16474);
				Step0Inc();
			}
			break;
		case 2:
			transform.AddPosY(0.5f);
			Vector3 pos = transform.position;
			// Each arrival at an end plays the same sound, shakes the screen with strength 4 and
			// reloads the 80-frame pause for the next wait step.
			if(pos.y > 80) {
				SoundManager.StartSound(12333);
				GameMain.SetQuake(4);
				m_wait = 80;
				Step0Inc();
			}
			break;
		case 3:
			m_wait -= 1;
			if(m_wait <= 0) {
				SoundManager.StartSound(16474);
				Step0Inc();
			}
			break;
		case 4:
			transform.AddPosY(-0.3f);
			if(transform.position.y < -32) {
				SoundManager.StartSound(12333);
				GameMain.SetQuake(4);
				m_wait = 80;
				// Step0Set(1) instead of Step0Inc sends the loop back to the first wait rather
				// than past the last case.
				Step0Set(1);
			}
			break;
		}
	}
}
