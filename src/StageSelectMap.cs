using UnityEngine;

// Token: 0x02000183 RID: 387
public class StageSelectMap : MonoBehaviour
{
	public float m_Black = 1f;

	// Token: 0x04000888 RID: 2184
	public SFCGSpriteRenderer m_Noize;

	// Token: 0x04000889 RID: 2185
	public bool m_SetGrayOut;

	// Token: 0x0400088A RID: 2186
	private int m_Timer;

	// Token: 0x0400088B RID: 2187
	private Renderer m_Renderer;

	// Token: 0x06000990 RID: 2448 RVA: 0x00044283 File Offset: 0x00042483
	private void Start()
	{
		this.m_Renderer = base.GetComponent<Renderer>();
	}

	// Token: 0x06000991 RID: 2449 RVA: 0x00057124 File Offset: 0x00055324
	private void Update()
	{
		this.m_Timer++;
		// On three frames of every four the tint is neutral grey scaled by m_Black; on the fourth
		// it shifts toward cyan, giving the flicker.
		if ((this.m_Timer & 3) != 0)
		{
			this.m_Renderer.material.SetColor("_TintColor", new Color(this.m_Black, this.m_Black, this.m_Black));
		}
		else
		{
			this.m_Renderer.material.SetColor("_TintColor", new Color(0.9f * this.m_Black, 1.3f * this.m_Black, 1.3f * this.m_Black));
		}
		if (this.m_Noize != null)
		{
			// The offset snaps to multiples of 1/8, so the noise picks one of an 8x8 grid of
			// texture cells at random.
			Vector2 v = new Vector2((float)((int)(Random.value * 8f)) / 8f, (float)((int)(Random.value * 8f)) / 8f);
			this.m_Noize.m_Renderer.material.SetTextureOffset("_MainTex", v);
		}
	}

	// Token: 0x06000992 RID: 2450 RVA: 0x00057208 File Offset: 0x00055408
	public void SetGrayOut(bool sw)
	{
		this.m_SetGrayOut = sw;
		// The renderer is fetched again here because this may run before Start has set it.
		this.m_Renderer = base.GetComponent<Renderer>();
		if (sw)
		{
			if (this.m_Noize != null)
			{
				// Settings are written to .material, which gives this renderer its own material
				// instance.
				this.m_Noize.m_Renderer.material.SetFloat("_Fade", 0.75f);
			}
			if (this.m_Noize != null)
			{
				this.m_Noize.m_Renderer.material.SetFloat("_Scale", 0.1f);
			}
			if (this.m_Renderer != null)
			{
				this.m_Renderer.material.SetFloat("_Dmg", 1f);
				return;
			}
		}
		else
		{
			if (this.m_Noize != null)
			{
				this.m_Noize.m_Renderer.material.SetFloat("_Fade", 0f);
			}
			if (this.m_Noize != null)
			{
				this.m_Noize.m_Renderer.material.SetFloat("_Scale", 0f);
			}
			if (this.m_Renderer != null)
			{
				this.m_Renderer.material.SetFloat("_Dmg", 0f);
			}
		}
	}
}
