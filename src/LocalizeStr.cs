/*
 * Serializable entry pairing a lookup key with its US and JP text.
 */
using System;

[Serializable]
public class LocalizeStr
{
	public string m_Key;

	public string m_US;

	public string m_JP;

	public LocalizeStr(string Key, string US, string JP)
	{
		m_Key = Key;
		m_US = US;
		m_JP = JP;
	}
}
