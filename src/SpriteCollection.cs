using UnityEngine;

/// <summary>
/// Asset holding the sprite sets that GameMain.GetSprite hands out by index.
/// </summary>
public class SpriteCollection : ScriptableObject
{
	public SFCGSpriteArray[] m_SpriteArray;
}
