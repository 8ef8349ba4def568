using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000185 RID: 389
public class StageSelectPanel : MonoBehaviour
{
	// Token: 0x04000898 RID: 2200
	private StageSelectPanel.Step m_Step;

	// Token: 0x04000899 RID: 2201
	public int m_DelayFrame;

	// Token: 0x0400089B RID: 2203
	private Vector3 m_OpenPos = Vector3.zero;

	// Token: 0x0400089C RID: 2204
	protected float m_AnmFrame;

	// Token: 0x0600099B RID: 2459 RVA: 0x000574B9 File Offset: 0x000556B9
	private void Start()
	{
		// The position set in the scene is kept as the open target; the panel slides between the
		// origin and it.
		this.m_OpenPos = base.transform.position;
	}

	// Token: 0x0600099C RID: 2460 RVA: 0x000574D4 File Offset: 0x000556D4
	private void Update()
	{
		switch (this.m_Step)
		{
		case StageSelectPanel.Step.Init:
			// In Init the panel stays pinned at the origin, keeping its own z.
			base.transform.SetPosX(0f);
			base.transform.SetPosY(0f);
			base.transform.SetPosZ(this.m_OpenPos.z);
			break;
		case StageSelectPanel.Step.InitOpen:
			this.m_AnmFrame = 0f;
			base.transform.SetPosX(0f);
			base.transform.SetPosY(0f);
			base.transform.SetPosZ(this.m_OpenPos.z);
			this.m_Step += 1;
			break;
		case StageSelectPanel.Step.MoveOpen:
		{
			this.m_AnmFrame += Time.deltaTime * 60f;
			// m_DelayFrame delays this panel's start, which staggers panels; t stays at 0 until
			// the delay has passed.
			float t = this.m_AnmFrame - (float)this.m_DelayFrame;
			if (t > 20f)
			{
				this.m_Step = StageSelectPanel.Step.Wait;
				t = 20f;
			}
			t = Mathf.Max(t, 0f);
			t = Mathf.Min(t, 20f);
			// The power of 1.5 eases in, slow at first; the result is rounded to whole units for
			// pixel-exact placement.
			Vector3 vector = Vector3.Lerp(Vector3.zero, this.m_OpenPos, Mathf.Pow(t / 20f, 1.5f));
			base.transform.SetPosX((float)Mathf.RoundToInt(vector.x));
			base.transform.SetPosY((float)Mathf.RoundToInt(vector.y));
			base.transform.SetPosZ(this.m_OpenPos.z);
			break;
		}
		case StageSelectPanel.Step.InitClose:
			this.m_AnmFrame = 0f;
			this.m_Step += 1;
			break;
		case StageSelectPanel.Step.MoveClose:
		{
			this.m_AnmFrame += Time.deltaTime * 60f;
			// Close uses 16 minus the delay, so panels that opened late close first; a delay above
			// 16 gives a negative value, which starts at once.
			float t2 = this.m_AnmFrame - (float)(16 - this.m_DelayFrame);
			if (t2 > 20f)
			{
				this.m_Step = StageSelectPanel.Step.Wait;
				t2 = 20f;
			}
			t2 = Mathf.Max(t2, 0f);
			t2 = Mathf.Min(t2, 20f);
			// Mirror of the open curve: t2 = 0 starts at the open position and t2 = 20 reaches the
			// origin.
			Vector3 vector2 = Vector3.Lerp(Vector3.zero, this.m_OpenPos, Mathf.Pow((20f - t2) / 20f, 1.5f));
			base.transform.SetPosX((float)Mathf.RoundToInt(vector2.x));
			base.transform.SetPosY((float)Mathf.RoundToInt(vector2.y));
			base.transform.SetPosZ(this.m_OpenPos.z);
			break;
		}
		}
	}

	// Token: 0x0600099D RID: 2461 RVA: 0x00057749 File Offset: 0x00055949
	public virtual void StartOpen()
	{
		this.m_Step = StageSelectPanel.Step.InitOpen;
	}

	// Token: 0x0600099E RID: 2462 RVA: 0x00057755 File Offset: 0x00055955
	public virtual bool SyncOpen()
	{
		return this.m_Step != StageSelectPanel.Step.Wait;
	}

	// Token: 0x0600099F RID: 2463 RVA: 0x00057765 File Offset: 0x00055965
	public virtual void StartClose()
	{
		this.m_Step = StageSelectPanel.Step.InitClose;
	}

	// Token: 0x060009A0 RID: 2464 RVA: 0x00057771 File Offset: 0x00055971
	public virtual bool SyncClose()
	{
		return this.m_Step != StageSelectPanel.Step.Wait;
	}

	// Token: 0x02000186 RID: 390
	private enum Step
	{
		// Token: 0x0400089E RID: 2206
		Init,
		// Token: 0x0400089F RID: 2207
		InitOpen,
		// Token: 0x040008A0 RID: 2208
		MoveOpen,
		// Token: 0x040008A1 RID: 2209
		InitClose,
		// Token: 0x040008A2 RID: 2210
		MoveClose,
		// Token: 0x040008A3 RID: 2211
		Wait
	}
}
