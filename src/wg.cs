using UnityEngine;

/// <summary>
/// Small game-wide helpers.
/// </summary>
public static class wg
{
	/// <summary>
	/// Moves From towards To by the Rate share of the gap, a step no longer than Limit.
	/// </summary>
	public static float LimitLerp(float From, float To, float Rate, float Limit)
	{
		return From + Mathf.Clamp((To - From) * Rate, -Limit, Limit);
	}
}
