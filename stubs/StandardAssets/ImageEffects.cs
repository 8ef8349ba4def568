// Stands in for the engine's Standard Assets image-effect classes; a renderer's part, so they draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class PostEffectsBase : MonoBehaviour
	{
		protected bool isSupported = true;

		public virtual bool CheckResources()
		{
			return isSupported;
		}

		protected bool CheckSupport(bool needDepth)
		{
			isSupported = true;
			return isSupported;
		}

		// The given material, else a new one; none (and the effect disabled) without a shader.
		protected Material CheckShaderAndCreateMaterial(Shader s, Material m2Create)
		{
			if (s == null)
			{
				Debug.Log("Missing shader in " + ToString());
				enabled = false;
				return null;
			}
			return m2Create != null ? m2Create : new Material(s);
		}

		protected void ReportAutoDisable()
		{
			Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
		}
	}

	public class ImageEffectBase : MonoBehaviour
	{
		public Shader shader;

		private Material m_Material;

		protected Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material(shader);
				}
				return m_Material;
			}
		}
	}

	public class Bloom : PostEffectsBase
	{
		public float bloomIntensity = 0.5f;
	}

	public class BlurOptimized : PostEffectsBase
	{
	}
}
