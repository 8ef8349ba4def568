using UnityEngine;

/// <summary>
/// Plain enemy bullet: flies to its target in a straight line or an arc, then plays its landing
/// animation, whose script sets the attack rect, and is released. Player shots can cancel it.
/// </summary>
public class wgObjEnShotNormal : wgObjEnShot
{
	int m_Timer;

	/// <summary>
	/// Spd is the distance covered per frame (0 stays put); Gravity bends the flight into an
	/// arc that still ends on TgtPos.
	/// </summary>
	public void SetParam(int Spd, Vector3 TgtPos, int Gravity)
	{
		m_TgtPos = TgtPos;
		m_Acc.y = -Gravity;
		Vector3 Vec = TgtPos - transform.position;
		m_Timer = Spd > 0 ? Mathf.CeilToInt(Vec.magnitude / Spd) : 0;
		if (m_Timer > 0)
		{
			m_Spd = Vec / m_Timer;
			// Speed is raised before each move, so the arc adds up to m_Acc.y*T*(T+1)/2.
			m_Spd.y -= m_Acc.y * (m_Timer + 1) * 0.5f;
		}
	}

	public override void _Init()
	{
		base._Init();
		GameMain.AllPlLookOut();
	}

	public override void _Step()
	{
		StepDelegate[] Table = {
			StepInit,
			StepStrike,
			StepDamage,
			StepDead,

			_StepMove,
			StepBlast,
		};
		Step0TblJumpEnemy(Table);
	}

	void _StepMove()
	{
		AnmSetChk();
		if (m_Timer > 0)
		{
			m_Timer--;
			m_Spd.y += m_Acc.y;
			transform.position += m_Spd;
			return;
		}
		m_Spd = Vector3.zero;
		Step0Inc();
	}

	/// <summary>
	/// Kills the bullet when its defence rect meets the world rect; true when it was killed now.
	/// </summary>
	public bool ChkDead(Rect rect)
	{
		if (ChkAtb(AtbBit.Dead) || !ChkDefRect(rect))
		{
			return false;
		}
		ApplyDead();
		return true;
	}
}
