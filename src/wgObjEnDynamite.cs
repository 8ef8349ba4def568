using UnityEngine;

/// <summary>
/// Dynamite dropped by an enemy: falls to the ground, burns its fuse, then blasts (the blast
/// animation's script sets the attack rect) and is released. Until the blast a player can pick
/// it up and throw it back.
/// </summary>
public class wgObjEnDynamite : wgObjEnShot
{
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

			_StepFall,
			_StepFuse,
			StepBlast,
		};
		Step0TblJumpEnemy(Table);
	}

	void _StepFall()
	{
		AnmSetChk();
		m_Spd.y -= 0.5f;
		transform.AddPosY(m_Spd.y);
		if (transform.position.y <= StageRoot.Ground)
		{
			m_Spd.y = 0;
			Step0Inc();
		}
	}

	void _StepFuse()
	{
		// Lies on the ground, following it when the ground moves.
		transform.SetPosY(StageRoot.Ground);
		AnmSetChk();
		if (AnmSync())
		{
			Step0Inc();
		}
	}

	/// <summary>
	/// True while it can be picked up: falling or burning, not yet blasting or dead.
	/// </summary>
	public bool ChkDynamite()
	{
		return m_Step0 == 4 || m_Step0 == 5;
	}
}
