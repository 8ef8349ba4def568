/*
 * Blits each rendered frame through the base class's material, after passing it a fade amount and
 * a ramp texture.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/WildGuns/Sepia")]
	public class wgImageEffectSepia : ImageEffectBase
	{
		public Texture	textureRamp;
		[Range(0.0f, 1.0f)]
		public float m_Fade = 0;

		void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			material.SetFloat("_Fade", m_Fade);
			material.SetTexture ("_RampTex", textureRamp);
			Graphics.Blit (source, destination, material);
		}
	}
}
