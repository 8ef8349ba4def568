/*
 * Moves one small ending character each step. Indices 0 to 3 fly outward with that player's sprite
 * and colour until AnmSync returns true. Index 4 drifts slowly down and left.
 */
using UnityEngine;

public class ObjEndingMiniChr : wgObjEffect {
	int m_ChrIndex;
	// 実行
	public override void _Step() {
		if(m_ChrIndex==4){
			AnmSetChk(5);
			this.transform.AddPosX(-0.05f);
			this.transform.AddPosY(-0.2f);
			return;
		}
		GameMain.PlayerInfo pi = GameMain.GetPlayerInfo(m_ChrIndex);
		AnmSetChk((int)pi.m_ChrIndex);
		if(AnmSync())Release();
		m_SpriteRenderer.m_Atb=pi.m_Color*2;
		// 顔の向き
		DFlagHRev=(m_ChrIndex&1)==0;
		// For index 0 the angle is -30, so speed x is sin(-30°)·4 = -2 and y is about 3.46.
		float[] ang = {-30,30,-40,40};
		m_Spd.x=Mathf.Sin(Mathf.PI*ang[m_ChrIndex]*1/180.0f)*4;
		m_Spd.y=Mathf.Cos(Mathf.PI*ang[m_ChrIndex]*1/180.0f)*4;
		this.transform.AddPosX(m_Spd.x);
		this.transform.AddPosY(m_Spd.y);
	}
	// パラメータの設定
	public void SetParam(int Index) {
		m_ChrIndex=Index;
	}

}
