using UnityEngine;

/// <summary>
/// The build's version asset that Title and GameDebug reference; nothing reads a value from it.
/// </summary>
public class BuildVersion : ScriptableObject
{
}
