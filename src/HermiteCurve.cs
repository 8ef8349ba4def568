using UnityEngine;

/// <summary>
/// A path through points with a tangent at each; GetPointAt runs 0 to 1 over the whole path, an
/// equal share of it for each span between two points.
/// </summary>
[System.Serializable]
public class HermiteCurve
{
	public Vector3[] m_Points;
	public Vector3[] m_Tangents;

	public Vector3 GetPointAt(float t)
	{
		int Last = m_Points.Length - 1;
		float f = Mathf.Clamp01(t) * Last;
		int i = Mathf.Min((int)f, Last - 1);
		float u = f - i;
		float u2 = u * u;
		float u3 = u2 * u;
		return m_Points[i] * (2 * u3 - 3 * u2 + 1) + m_Tangents[i] * (u3 - 2 * u2 + u)
			+ m_Points[i + 1] * (3 * u2 - 2 * u3) + m_Tangents[i + 1] * (u3 - u2);
	}
}
