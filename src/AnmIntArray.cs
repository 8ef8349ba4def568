using UnityEngine;

/// <summary>
/// Animation script data that ObjAnm runs: command words, jump tables and packed strings in one
/// int buffer.
/// </summary>
public class AnmIntArray : ScriptableObject
{
	public int[] m_IntBuf;
}
