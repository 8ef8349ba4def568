/*
 * Asset holding localized strings. Unity fills m_List on load, and the dictionary is rebuilt after
 * deserialization with lowercased keys, so lookups ignore case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LocalizeStrArray : ScriptableObject, ISerializationCallbackReceiver
{
	public enum AutoMode
	{
		JP = 0,
		US = 1
	}

	public enum ConvMode
	{
		Auto = 0,
		JP = 1,
		US = 2
	}

	public static AutoMode m_AutoMode;

	public LocalizeStr[] m_List;

	public Dictionary<string, LocalizeStr> m_Dict = new Dictionary<string, LocalizeStr>();

	public void OnAfterDeserialize()
	{
		if (!(this == null))
		{
			m_Dict = new Dictionary<string, LocalizeStr>();
			for (int i = 0; i < m_List.Length; i++)
			{
				// Keys that are equal after lowercasing make Dictionary.Add throw.
				m_Dict.Add(m_List[i].m_Key.ToLower(), m_List[i]);
			}
		}
	}

	public void OnBeforeSerialize()
	{
	}

	public string GetString(string Keyword, ConvMode Mode = ConvMode.Auto)
	{
		string key = Keyword.ToLower();
		// Unknown keys log an error and return null.
		if (!m_Dict.ContainsKey(key))
		{
			Debug.LogError("キーワード[" + Keyword + "]がみつかりませんでした");
			return null;
		}
		switch (Mode)
		{
		case ConvMode.Auto:
			// Auto follows the static m_AutoMode, which is shared by every instance: US gives the
			// US text and JP gives the JP text.
			if (m_AutoMode != 0)
			{
				return m_Dict[key].m_US;
			}
			return m_Dict[key].m_JP;
		case ConvMode.US:
			return m_Dict[key].m_US;
		default:
			return m_Dict[key].m_JP;
		}
	}
}
