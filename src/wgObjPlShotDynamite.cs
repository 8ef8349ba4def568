/*
 * Throws dynamite in an arc taking 32 steps. Vertical speed starts 8 higher and drops 0.5 per
 * step, from +8 to -8 over the flight. At the target, it cancels bullets each step; every fourth
 * step it deals 2 damage or breaks a background cell, and it releases when its animation ends.
 */
using UnityEngine;

public class wgObjPlShotDynamite : wgObjPlShot
{
	public override	void	_Step()
	{
		switch(m_Step1)
		{
		case 0:
			AnmSetChk(0);
			m_Spd = m_TgtPos - transform.position;
			m_Spd.z = 0;
			
			m_Spd = m_Spd * (1.0f/32.0f);
			m_Spd.y += 8;
			Step1Inc();
			break;
			
		case 1:
			AnmSetChk(1);
			transform.AddPosX(m_Spd.x);
			transform.AddPosY(m_Spd.y);
			m_Spd.y -= 0.5f;
			if(AnmSync())
			{
				Step1Inc();
				transform.SetPosX(m_TgtPos.x);
				transform.SetPosY(m_TgtPos.y);
				transform.SetPosZ(36);
			}
			break;
			
		case 2:
			AnmSetChk(2);
			ShotAtkShot(m_TamakeshiRect, true);
			if(((GameMain.SystemTimer ^ m_Player.m_PlIndex)& 3)==0)
			{
				Vector3	Pos = transform.position + new Vector3(GameMain.GetRandomFPM(16), GameMain.GetRandomFPM(8), 0);
				wgObjBG	BG = StageRoot.GetBGZ(Pos);
				Rect	rect = new Rect(0, 0, 32, 16);
				// With no background at Pos, float.MaxValue removes the depth limit on the enemy
				// check.
				if(ShotAtkEn(rect, (BG == null) ? float.MaxValue : BG.transform.position.z, 2.0f) == false)
				{
					if(BG == null || BG.BreakCell(Pos, m_Player, true) == 0)
					{
					}
				}
			}
			if(AnmSync())
			{
				Release();
			}
			break;
		}
	}
}
