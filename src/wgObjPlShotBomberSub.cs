/*
 * Plays one animation picked by the mode from SetParam (mode 0 uses animation 1, mode 1 uses 2),
 * then releases itself when it ends.
 */
using UnityEngine;

public class wgObjPlShotBomberSub : wgObjPlShot
{
	private	int	m_Mode;
	
	public override	void	_Step()
	{
		switch(m_Step1)
		{
		case 0:
			AnmSetChk(m_Mode+1);
			Step1Inc();
			break;
			
		case 1:
			if(AnmSync())
			{
				Release();
			}
			break;
		}
	}
	
	public	void	SetParam(int Mode)
	{
		m_Mode = Mode;
	}
}
