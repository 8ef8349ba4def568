/*
 * Throws a lasso toward m_TgtPos. Step 0 jumps a quarter of the distance, at most 28. Step 1
 * closes 15% of the remaining gap per step, and when its animation ends it tries ShotLassoEn at
 * the target. On a catch it plays a sound and shows m_Disk growing; on a miss it releases at once.
 */
using UnityEngine;

public class wgObjPlShotLasso : wgObjPlShot
{
	public	MeshRenderer	m_Disk;
	float	m_DiskRad;
	
	public override	void	_Step()
	{
		switch(m_Step1)
		{
		case 0:
			{
				Vector3	v = m_TgtPos - transform.position;
				v.z = 0;

				float L = v.magnitude * 0.25f;
				if(L>28)	L = 28;
				v.Normalize();
				
				transform.position += v * L;

				AnmSetChk(1);
				Step1Inc();
				StepBreak();
			}
			break;
			
		case 1:
			transform.SetPosX(0.85f * transform.position.x + 0.15f * m_TgtPos.x);
			transform.SetPosY(0.85f * transform.position.y + 0.15f * m_TgtPos.y);
			
			if(AnmSync())
			{
				transform.position = m_TgtPos;
				
				if(ShotLassoEn(new Rect(0,0, 16, 8)))
				{
				    SoundManager.StartSound(20545);
					m_Disk.enabled = true;
					Step1Inc();
				}
				else
				{
					Release();
				}
			}
			break;
			
		case 2:
			m_DiskRad += 3;
			m_Disk.transform.localScale = new Vector3(m_DiskRad, m_DiskRad);
			
			// m_DiskRad starts at 0 and grows 3 per step, so it passes 32 after 11 steps (33) and
			// the shot releases.
			if(m_DiskRad > 32)
			{
				Release();
			}
			break;
		}
	}
}
