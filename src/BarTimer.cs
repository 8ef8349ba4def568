/*
 * Holds the flash renderer and the two digit sprites, ones then tens, that BarBase writes.
 */
using UnityEngine;

public class BarTimer : MonoBehaviour
{
	public MeshRenderer m_Flash;

	public SFCGSpriteRenderer[] m_Keta = new SFCGSpriteRenderer[2];

	private void Start()
	{
	}

	private void Update()
	{
	}
}
