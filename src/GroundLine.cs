using UnityEngine;

/// <summary>
/// A ground height that changes along the stage: world y for a world x.
/// </summary>
[System.Serializable]
public class GroundLine
{
	public AnimationCurve m_Curve;

	public float GetValue(float x)
	{
		return m_Curve.Evaluate(x);
	}
}
