using UnityEngine;
using UnityEngine.UI;

// Token: 0x0200017B RID: 379
public class StageSelectDisplay : MonoBehaviour
{
	// Token: 0x0400085F RID: 2143
	private StageSelectDisplay.Step m_Step;

	// Token: 0x04000860 RID: 2144
	protected float m_AnmFrame;

	// Token: 0x04000861 RID: 2145
	public int m_Index;

	// Token: 0x04000865 RID: 2149
	private SFCGSpriteRenderer m_SpriteRenderer;

	// Token: 0x04000866 RID: 2150
	private Vector3 m_PosS = Vector3.zero;

	// Token: 0x04000867 RID: 2151
	private Vector3 m_PosE = Vector3.zero;

	// Token: 0x04000868 RID: 2152
	private Vector2[] PosTbl = new Vector2[]
	{
		new Vector2(-88f, 0f),
		new Vector2(-88f, 80f),
		new Vector2(0f, 80f),
		new Vector2(88f, 80f),
		new Vector2(88f, 0f),
		new Vector2(88f, -80f),
		new Vector2(0f, -80f),
		new Vector2(-88f, -80f)
	};

	// Token: 0x0600097B RID: 2427 RVA: 0x00056D04 File Offset: 0x00054F04
	private void Start()
	{
		this.m_SpriteRenderer = base.GetComponent<SFCGSpriteRenderer>();
		this.m_SpriteRenderer.m_SpriteNum = 55;
		base.transform.SetPosZ(50f);
	}

	// Token: 0x0600097C RID: 2428 RVA: 0x00056D3C File Offset: 0x00054F3C
	private void Update()
	{
		// Step advances one state per frame: each Init state seeds the animation and falls through
		// to its Move state on the next Update.
		switch (this.m_Step)
		{
		case StageSelectDisplay.Step.InitOpen:
			// Starting below zero holds the first sprite for a few frames; the Mathf.Max clamp
			// keeps the offset at 0 until the counter turns positive.
			this.m_AnmFrame = -0.5f * (Time.deltaTime * 60f);
			this.m_Step += 1;
			break;
		case StageSelectDisplay.Step.MoveOpen:
		{
			// Scaled by deltaTime*60 so the speed matches 60 fps; 0.15 per frame reaches 4 after
			// about 27 frames.
			this.m_AnmFrame += 0.15f * (Time.deltaTime * 60f);
			if (this.m_AnmFrame > 4f)
			{
				this.m_Step = StageSelectDisplay.Step.Wait;
				return;
			}
			float num = Mathf.Max(this.m_AnmFrame, 0f);
			// Sprites 55 to 58 play forward for the open animation; the frame past 4 switches to
			// Wait before any sprite above 58 is picked.
			this.m_SpriteRenderer.m_SpriteNum = 55 + (int)num;
			break;
		}
		case StageSelectDisplay.Step.InitClose:
			this.m_AnmFrame = 0f;
			this.m_Step += 1;
			break;
		case StageSelectDisplay.Step.MoveClose:
		{
			this.m_AnmFrame += 0.15f * (Time.deltaTime * 60f);
			if (this.m_AnmFrame > 4f)
			{
				this.m_Step = StageSelectDisplay.Step.Wait;
				return;
			}
			float num2 = Mathf.Max(this.m_AnmFrame, 0f);
			// Same four sprites played backward, from 58 down to 55.
			this.m_SpriteRenderer.m_SpriteNum = 58 - (int)num2;
			break;
		}
		case StageSelectDisplay.Step.StartRoll:
		{
			this.m_AnmFrame = 0f;
			// m_Index picks an even table slot as the start point, so it must stay within 0 to 3
			// or the index leaves the 8-entry table.
			Vector2 vector = this.PosTbl[this.m_Index * 2];
			this.m_PosS = vector;
			this.m_PosS.z = base.transform.localPosition.z;
			// "& 7" wraps the slot index, so the next corner after slot 7 is slot 0.
			vector = this.PosTbl[this.m_Index * 2 + 1 & 7];
			this.m_PosE = vector;
			this.m_PosE.z = base.transform.localPosition.z;
			this.m_Step += 1;
			break;
		}
		case StageSelectDisplay.Step.MoveRoll1:
			// Unlike open and close, the roll steps a fixed 0.1 per frame and so follows frame
			// rate, not time.
			this.m_AnmFrame += 0.1f;
			base.transform.localPosition = Vector3.Lerp(this.m_PosS, this.m_PosE, this.m_AnmFrame);
			if (this.m_AnmFrame > 1f)
			{
				this.m_AnmFrame = 0f;
				Vector2 vector2;
				// The first leg's end point becomes the second leg's start, giving a two-segment
				// move around the ring; for index 3 the second leg runs from slot 7 to slot 0.
				vector2 = this.PosTbl[this.m_Index * 2 + 1];
				// Assigning from a Vector2 resets z to 0 here, unlike StartRoll, which keeps the
				// current z.
				this.m_PosS = vector2;
				vector2 = this.PosTbl[this.m_Index * 2 + 2 & 7];
				this.m_PosE = vector2;
				this.m_Step += 1;
			}
			break;
		case StageSelectDisplay.Step.MoveRoll2:
			this.m_AnmFrame += 0.1f;
			base.transform.localPosition = Vector3.Lerp(this.m_PosS, this.m_PosE, this.m_AnmFrame);
			if (this.m_AnmFrame > 1f)
			{
				this.m_Step = StageSelectDisplay.Step.Wait;
			}
			break;
		}
	}

	// Token: 0x0600097D RID: 2429 RVA: 0x00056F95 File Offset: 0x00055195
	public void StartOpen()
	{
		// Z moves forward to -5 while open and back to 50 when closed, which changes draw depth.
		base.transform.SetPosZ(-5f);
		this.m_Step = StageSelectDisplay.Step.InitOpen;
	}

	// Token: 0x0600097E RID: 2430 RVA: 0x00056FAF File Offset: 0x000551AF
	public bool SyncOpen()
	{
		// True while the animation is still running; callers poll until it returns false.
		return this.m_Step != StageSelectDisplay.Step.Wait;
	}

	// Token: 0x0600097F RID: 2431 RVA: 0x00056FBD File Offset: 0x000551BD
	public void StartClose()
	{
		base.transform.SetPosZ(50f);
		this.m_Step = StageSelectDisplay.Step.InitClose;
	}

	// Token: 0x06000980 RID: 2432 RVA: 0x00056FD7 File Offset: 0x000551D7
	public bool SyncClose()
	{
		return this.m_Step != StageSelectDisplay.Step.Wait;
	}

	// Token: 0x0200017C RID: 380
	private enum Step
	{
		// Token: 0x0400086F RID: 2159
		StartInit,
		// Token: 0x04000870 RID: 2160
		InitOpen,
		// Token: 0x04000871 RID: 2161
		MoveOpen,
		// Token: 0x04000872 RID: 2162
		InitClose,
		// Token: 0x04000873 RID: 2163
		MoveClose,
		// Token: 0x04000874 RID: 2164
		StartRoll,
		// Token: 0x04000875 RID: 2165
		MoveRoll1,
		// Token: 0x04000876 RID: 2166
		MoveRoll2,
		// Token: 0x04000877 RID: 2167
		Wait
	}
}
