/*
 * Drops a bomb from a parent object. SetParam stores a direction, takes the parent's position as
 * target and parents the shot. Step 0 aims at the ground. Step 1 slides along the direction until
 * the animation ends, then detaches. Step 2 moves to the target over 30 steps with a bulge along
 * the direction, then releases.
 */
using UnityEngine;

public class wgObjPlShotDroneBomb : wgObjPlShot
{
	int		m_Mode;

	float	m_StartX;
	float	m_StartY;
	float	m_Count;

	public override	void	_Step()
	{
		switch(m_Step1)
		{
		case 0:
			AnmSetChk(1);
			m_TgtPos.y = StageRoot.BombGround;
			m_TgtPos.z = m_TgtPos.z + 1;
			
			m_Spd.x = m_StartX;
			m_Spd.y = m_StartY - 8;
			m_Spd.Normalize();
			// The target x is nudged 8 units along the normalised direction.
			m_TgtPos.x += m_Spd.x *8;
			Step1Inc();
			break;
			
		case 1:
			transform.AddPosX(m_Spd.x * 0.5f);
			transform.AddPosY(m_Spd.y * 0.5f);
			
			if(AnmSync())
			{
				m_StartPos = transform.position;
				transform.parent = null;
				
				AnmSetChk(2);
				Step1Inc();
			}
			break;
			
		case 2:
			{
				m_Count ++;

				float	f = m_Count / 30.0f;
				if(f > 0.5f)
				{
					m_TgtPos.z = 55;
				}
				
				transform.position = Vector3.Lerp(m_StartPos, m_TgtPos, f);
				// The sine is 0 at f=0 and f=1, so the bulge peaks mid-flight at up to 128 units.
				// Max keeps Pow's base from going negative once m_Count passes 30.
				float	sin = Mathf.Sin(Mathf.PI * (1-Mathf.Pow(Mathf.Max(0, 1-f), 1.5f)));
				sin = 1-  Mathf.Pow(1-sin, 1.5f);
				transform.position += m_Spd * sin * 128;
				
				if(m_Count > 30)
				{
					Release();
					Step1Inc();
				}
				break;
			}
		}
	}
	
	public	void	SetParam(GameObject Obj, float x, float y)
	{
		m_StartX = x;
		m_StartY = y;
		m_TgtPos = Obj.transform.position;
		
		transform.parent = Obj.transform;
	}
}
