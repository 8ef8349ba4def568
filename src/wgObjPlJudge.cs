/*
 * Pushes overlapping players apart along x each step. _Init gives each player a row of side flags,
 * one per other player. _Step zeroes each player's m_JudgeSpd. Then, for each pair of players that
 * both have the Judge flag, it adds opposite pushes sized by their overlap and split by weight.
 */
using UnityEngine;

public class wgObjPlJudge : wgObjBase
{
	private class PlJudge
	{
		public bool[] m_HiLow;
	}
	
	private PlJudge[] m_PlJudge;

	
	public override	void		_Init()
	{
		base._Init();
		
		int PlNum = GameMain.GetPlayerNum();
		
		m_PlJudge = new PlJudge[PlNum];
		for(int Pl=0 ; Pl<PlNum ; Pl++)
		{
			m_PlJudge[Pl] = new PlJudge();
			m_PlJudge[Pl].m_HiLow = new bool[PlNum];
		}
	}

	public override	void		_Step()
	{
		int PlNum = GameMain.GetPlayerNum();
		
		for(int Pl1=0 ; Pl1<PlNum ; Pl1++)
		{
			PlJudge		Pj1 = m_PlJudge[Pl1];
			wgObjPlayer	Obj1 = GameMain.GetPlayer(Pl1);
			Obj1.m_JudgeSpd = Vector3.zero;
			
			for(int Pl2=0 ; Pl2<PlNum ; Pl2++)
			{
				wgObjPlayer	Obj2 = GameMain.GetPlayer(Pl2);

				// Only pairs with Pl1 greater than Pl2 are handled, so each pair is visited once.
				// Obj2's m_JudgeSpd was zeroed in an earlier outer pass, so this add accumulates.
				if(Pl1<=Pl2)			continue;
				if(!Obj1.ChkFlag(wgObjPlayer.Flag.Judge))	continue;
				if(!Obj2.ChkFlag(wgObjPlayer.Flag.Judge))	continue;
				
				float	dx = Obj1.transform.position.x - Obj2.transform.position.x;
			
				// When both players share an x, the last stored side is kept, so the push
				// direction doesn't flip.
				if(dx != 0.0f)
				{
					Pj1.m_HiLow[Pl2] = (dx>0);
				}
				
				float	 w = Obj1.m_BBoxRect.width + Obj2.m_BBoxRect.width;
				float	 weight = Obj1.m_Weight + Obj2.m_Weight;
				
				if(Mathf.Abs(dx) < w)
				{
					if(!Obj1.ChkFlag(wgObjPlayer.Flag.JudgeHold))
					{
						// Example: widths 10 and 10 give w=20, and dx=5 leaves an overlap of 15.
						// With weights 1 and 3, Obj1 moves 15*3/4=11.25 and Obj2 moves 15*1/4=3.75
						// the other way.
						Obj1.m_JudgeSpd.x += (w - Mathf.Abs(dx)) * ((Pj1.m_HiLow[Pl2] == false) ? -1.0f : 1.0f)
							* (Obj2.m_Weight / weight);
					}
					
					if(!Obj2.ChkFlag(wgObjPlayer.Flag.JudgeHold))
					{
						Obj2.m_JudgeSpd.x += (w - Mathf.Abs(dx)) * ((Pj1.m_HiLow[Pl2] == false)  ? 1.0f : -1.0f)
							* (Obj1.m_Weight / weight);
					}
				}
			}
		}
	}
}
