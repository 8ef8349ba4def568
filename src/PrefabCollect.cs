using UnityEngine;

/// <summary>
/// Asset holding the prefabs that objects spawn by name (GameMain.GetPrefab); a name is the
/// prefab's own name, and a name that none has gives null.
/// </summary>
public class PrefabCollect : ScriptableObject
{
	public GameObject[] m_PrefabArray;

	public GameObject GetPrefab(string PrefabName)
	{
		foreach (GameObject Prefab in m_PrefabArray)
		{
			if (Prefab.name == PrefabName)
			{
				return Prefab;
			}
		}
		return null;
	}
}
