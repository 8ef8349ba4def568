/*
 * Floating score sprite chosen by score index and combo. It rises 2 per step for 10 + index steps,
 * waits 40 + 3 × index steps, then slides 2 per step for 16 steps (right for an odd player index,
 * left for an even one) and releases itself.
 */
using UnityEngine;

public class wgObjScoreChip : wgObjEffect
{
	int m_ScoreIndex;
	int m_Combo;

	int m_Timer;
	wgObjPlayer m_Player;

	public void SetPram( int ScoreIndex, int Combo, wgObjPlayer Player )
	{
		m_Player = Player;
		// Converted to 0-based: ScoreIndex 1 with combo 2 gives sprite 192.
		m_ScoreIndex = ScoreIndex-1;
		m_Combo = Combo;
	}

	public override void _Init()
	{
		base._Init();

		transform.SetPosZ(32);
		m_SpriteRenderer.m_SpriteNum = 160 + m_ScoreIndex + 16 * m_Combo;
	}

	public override void _Step()
	{
		switch( m_Step0 )
		{
		case 0:
			m_Spd.y = 2.0f;
			m_Timer = 10 + m_ScoreIndex;
			Step0Inc();
			break;

		case 1:
			transform.AddPosY(m_Spd.y);
			m_Timer--;
			if( m_Timer <= 0)
			{
				m_Timer = 40 + m_ScoreIndex * 3;
				Step0Inc();
			}
			break;

		case 2:
			m_Timer--;
			if( m_Timer <= 0 )
			{
				if(m_Player)
				{
					m_Spd.x = (m_Player.m_PlIndex & 1) != 0 ? 2 : -2;
				}
				m_Timer = 16;
				Step0Inc();
			}
			break;

		case 3:
			transform.AddPosX(m_Spd.x);
			m_Timer--;
			if( m_Timer <= 0 )
			{
				Release();
			}
			break;
		}
	}
}
