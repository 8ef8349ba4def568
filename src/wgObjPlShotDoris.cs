/*
 * Throws a shot in an arc to m_TgtPos, then works at the target. Step 0 sets the speed. Step 1
 * flies until the animation ends, then snaps to the target. Step 2 cancels bullets each step;
 * every fourth step it hits enemies or breaks background cells, and it releases when the animation
 * ends.
 */
using UnityEngine;

public class wgObjPlShotDoris : wgObjPlShot
{
	[System.NonSerialized]	public	int		m_Combo;
	[System.NonSerialized]	public	int		m_Index;
	
	float	m_Time;
	
	public override	void	_Step()
	{
		switch(m_Step1)
		{
		case 0:
			AnmSetChk(0);
			// m_Index & 3 picks one of animations 1 to 4.
			AnmSetChk((m_Index&3)+1);
			
			m_Spd = m_TgtPos - transform.position;
			m_Spd.z = 0;
			
			// m_Acc.y is used as the flight length in steps. Dividing the gap by it gives a
			// per-step speed.
			m_Spd = m_Spd *(1.0f/m_Acc.y);
			m_Spd.y+=8;
			Step1Inc();
			break;
			
		case 1:
			transform.AddPosX(m_Spd.x);
			transform.AddPosY(m_Spd.y);
			transform.SetPosZ(28);
			
			// The extra 8 of upward speed drops by 16/m_Acc.y per step, reaching -8 after m_Acc.y
			// steps, so the arc adds no net height.
			m_Spd.y -= 8.0f/(m_Acc.y * 0.5f);
			if(AnmSync())
			{
				Step1Inc();
				
				transform.SetPosX(m_TgtPos.x);
				transform.SetPosY(m_TgtPos.y);
				transform.SetPosZ(36);
				
			}
			break;
			
		case 2:
			AnmSetChk(5);
			ShotAtkShot(m_TamakeshiRect, true);

			if(m_Player && ((GameMain.SystemTimer ^ m_Player.m_PlIndex)& 3)==0)
			{
				Vector3	Pos = transform.position + new Vector3(GameMain.GetRandomFPM(16), GameMain.GetRandomFPM(8), 0);
				wgObjBG	BG = StageRoot.GetBGZ(Pos);
				Rect	rect = new Rect(0, 0, 32, 16);
				if(ShotAtkEn(rect, (BG == null) ? float.MaxValue : BG.transform.position.z, 2.0f, AtbBit.Shot, m_Combo) == false)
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
