/*
 * Gun shot that jumps part way toward m_TgtPos, eases in, then hits at the target. When step 1's
 * animation ends, it tests bullets, enemies and background once. It releases at once unless an
 * enemy was hit or a cell was broken; otherwise step 2 repeats the tests until its animation ends.
 */
using UnityEngine;

public class wgObjPlShotGGun : wgObjPlShot
{
	public override	void	_Step()
	{
		switch(m_Step1)
		{
		case 0:
			{
				Vector3	v = m_TgtPos - transform.position;
				v.z = 0;

				// The jump is 18% of the distance, capped at 24: a gap of 100 gives 18, and 200
				// gives 24.
				float L = v.magnitude * 0.18f;
				if(L>24)	L = 24;
				v.Normalize();
				
				transform.position += v * L;
				transform.SetPosZ(10);
				AnmSetChk(0);
				Step1Inc();
				StepBreak();
			}
			break;
			
		case 1:
			AnmSetChk(1);
			// Each step closes 30% of the remaining gap. The exact snap comes when the animation
			// ends.
			transform.SetPosX(0.7f * transform.position.x + 0.3f * m_TgtPos.x);
			transform.SetPosY(0.7f * transform.position.y + 0.3f * m_TgtPos.y);
			transform.SetPosZ(28);
			
			if(AnmSync())
			{
				transform.position = m_TgtPos;
				transform.SetPosZ(36);
				ShotAtkShot(new Rect(0, 0, 16, 16), true);
				Vector3	Pos = transform.position + new Vector3(GameMain.GetRandomFPM(8), GameMain.GetRandomFPM(8), 0);
				wgObjBG	BG = StageRoot.GetBGZ(Pos);
				Rect	rect = new Rect(0, 0, 16, 16);
				if(ShotAtkEn(rect, (BG == null) ? float.MaxValue : BG.transform.position.z, 1.0f, AtbBit.Shot, 0) == false)
				{
					// With no enemy hit, and no background or BreakCell returning 0, the shot
					// releases. The break skips step 2.
					if(BG == null || BG.BreakCell(Pos, m_Player, true) == 0)
					{
						Release();
						break;
					}
				}
				AnmSetChk(2);
				Step1Inc();
				StepBreak();
			}
			break;
		case 2:
			ShotAtkShot(new Rect(0, 0, 16, 16), true);
			// Enemies and background are tested only one step in four, offset by player index.
			if(m_Player && ((GameMain.SystemTimer ^ m_Player.m_PlIndex)& 3)==0)
			{
				Vector3	Pos = transform.position + new Vector3(GameMain.GetRandomFPM(8), GameMain.GetRandomFPM(8), 0);
				wgObjBG	BG = StageRoot.GetBGZ(Pos);
				Rect	rect = new Rect(0, 0, 16, 16);
				if(ShotAtkEn(rect, (BG == null) ? float.MaxValue : BG.transform.position.z, 1.0f, AtbBit.Shot, 0) == false)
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
