using UnityEngine;

/// <summary>
/// Walks along a curve by a distance each call; the percent is how far along the curve it is,
/// from 0 at the start to 1 at the end, where it stays.
/// </summary>
public class HermiteCurveTrace
{
	// Parameter step of the walk; a shorter last step lands on the distance.
	const float DStep = 1f / 1024f;

	HermiteCurve m_Curve;
	float m_Percent;

	public void Init(HermiteCurve Curve)
	{
		m_Curve = Curve;
		m_Percent = 0f;
	}

	public Vector3 GetNextPosition(float Dist)
	{
		Vector3 Pos = m_Curve.GetPointAt(m_Percent);
		while (Dist > 0f && m_Percent < 1f)
		{
			float t = Mathf.Min(1f, m_Percent + DStep);
			Vector3 Next = m_Curve.GetPointAt(t);
			float Len = Vector3.Distance(Pos, Next);
			if (Len > Dist)
			{
				t = m_Percent + (t - m_Percent) * Dist / Len;
				Next = m_Curve.GetPointAt(t);
				Len = Dist;
			}
			Dist -= Len;
			m_Percent = t;
			Pos = Next;
		}
		return Pos;
	}

	public float GetPercent()
	{
		return m_Percent;
	}
}
