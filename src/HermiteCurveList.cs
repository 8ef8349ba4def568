using UnityEngine;

/// <summary>
/// The stage's curves, picked by index (an enemy's m_Yobi.w); the last list enabled answers.
/// </summary>
public class HermiteCurveList : MonoBehaviour
{
	public HermiteCurve[] m_CurveArray;

	static HermiteCurveList _List;

	void OnEnable()
	{
		_List = this;
	}

	public static HermiteCurve GetCurve(int Index)
	{
		return _List.m_CurveArray[Index];
	}
}
