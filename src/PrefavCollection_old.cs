using UnityEngine;

/// <summary>
/// The older prefab list, a component on GameMain's object (GameMain._AssetCollection); prefabs
/// now come from PrefabCollect, and nothing reads this one.
/// </summary>
public class PrefavCollection_old : MonoBehaviour
{
}
