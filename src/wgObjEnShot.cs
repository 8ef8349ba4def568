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
}
