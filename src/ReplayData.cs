using UnityEngine;

/// <summary>
/// One title demo: the recorded pad level and trigger of each frame for player 1 and player 2.
/// </summary>
public class ReplayData : ScriptableObject
{
	public ReplayKey[] m_ReplayKey1P;
	public ReplayKey[] m_ReplayKey2P;
}
