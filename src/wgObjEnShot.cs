using UnityEngine;

/// <summary>
/// Base of the enemy bullets. Step 3 is their dead step, which plays animation 3.
/// </summary>
public class wgObjEnShot : wgObjEnemy
{
	/// <summary>
	/// Kills the bullet without score, as when a bomb clears the screen.
	/// </summary>
	public void ApplyDead()
	{
		SetAtb(AtbBit.Dead);
		GoDead();
	}

	/// <summary>
	/// The landing or blast: plays the animation, whose script sets the attack rect, then is released.
	/// </summary>
	protected void StepBlast()
	{
		AnmSetChk();
		AttackSub();
		if (AnmSync())
		{
			Release();
		}
	}
}
