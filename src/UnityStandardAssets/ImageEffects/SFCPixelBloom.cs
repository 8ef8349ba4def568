using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Pixel bloom on the game camera, on with the new effects (GameMain sets enabled); the
	/// drawing is the renderer's and not done here.
	/// </summary>
	public class SFCPixelBloom : MonoBehaviour
	{
	}
}
