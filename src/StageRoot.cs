using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage's root: its ground heights, map size and ground lines, and the background layers
/// that shots can damage. Awake publishes the set values through the statics, which stage
/// objects may shift at run time (a shaking ground).
/// </summary>
public class StageRoot : MonoBehaviour
{
	public static StageRoot _StageRoot;
	public static int Ground;
	public static int BombGround;
	public static int MapW;
	public static int MapH;

	public int m_Ground;
	public int m_BombGround;
	public int m_MapW = 426;
	public int m_MapH = 270;
	public GroundLine[] m_GroundLine;

	/// <summary>
	/// Kept sorted by Z, nearest first.
	/// </summary>
	List<wgObjBG> m_DamageMap = new List<wgObjBG>();

	void Awake()
	{
		_StageRoot = this;
		Ground = m_Ground;
		BombGround = m_BombGround;
		MapW = m_MapW;
		MapH = m_MapH;
	}

	public static GroundLine GetGroundLine(int Index)
	{
		return _StageRoot.m_GroundLine[Index];
	}

	/// <summary>
	/// The nearest damageable layer with a solid cell at WorldPos, or null.
	/// </summary>
	public static wgObjBG GetBGZ(Vector3 WorldPos)
	{
		foreach (wgObjBG BG in _StageRoot.m_DamageMap)
		{
			if (BG && BG.ChkHit(WorldPos))
			{
				return BG;
			}
		}
		return null;
	}

	public void AddDamageMap(wgObjBG BG)
	{
		if (!m_DamageMap.Contains(BG))
		{
			m_DamageMap.Add(BG);
			m_DamageMap.Sort();
		}
	}

	public void RemoveDamageMap(wgObjBG BG)
	{
		m_DamageMap.Remove(BG);
	}
}
