using UnityEngine;

// Token: 0x02000184 RID: 388
public class StageSelectNum : MonoBehaviour
{
	// Token: 0x04000892 RID: 2194
	public int m_Mode;

	// Token: 0x04000893 RID: 2195
	private int m_Step;

	// Token: 0x04000894 RID: 2196
	private float m_Timer;

	// Token: 0x04000895 RID: 2197
	private int m_StopNum;

	// Token: 0x04000896 RID: 2198
	private int m_Num;

	// Token: 0x04000897 RID: 2199
	private SFCGSpriteRenderer m_SpriteRenderer;

	// Token: 0x06000995 RID: 2453 RVA: 0x000572F6 File Offset: 0x000554F6
	private void Start()
	{
		this.m_SpriteRenderer = base.GetComponent<SFCGSpriteRenderer>();
	}

	// Token: 0x06000996 RID: 2454 RVA: 0x00057304 File Offset: 0x00055504
	private void Update()
	{
		int step = this.m_Step;
		if (step == 0)
		{
			if (this.m_Mode == 0)
			{
				this.m_SpriteRenderer.m_SpriteNum = 37 + this.m_StopNum;
				return;
			}
			this.m_SpriteRenderer.m_SpriteNum = 26 + this.m_StopNum;
			return;
		}
		else
		{
			if (step != 1)
			{
				return;
			}
			// Time is counted in 60 fps frames and wrapped at 256 so the float keeps its
			// precision; 256 is a multiple of 4, so the phase stays intact.
			this.m_Timer += Time.deltaTime * 60f;
			if (this.m_Timer > 256f)
			{
				this.m_Timer -= 256f;
			}
			// One frame in four moves to the next digit; the other three show the blur sprites
			// selected by the low two bits.
			if (((int)this.m_Timer & 3) == 0)
			{
				if (this.m_Mode == 0)
				{
					this.m_Num++;
					// Mode 0 cycles 11 digit sprites from 37, mode 1 cycles 9 from 26, so
					// m_StopNum must fit the matching range.
					this.m_Num %= 11;
					this.m_SpriteRenderer.m_SpriteNum = 37 + this.m_Num;
					return;
				}
				this.m_Num++;
				this.m_Num %= 9;
				this.m_SpriteRenderer.m_SpriteNum = 26 + this.m_Num;
				return;
			}
			else
			{
				if (this.m_Mode == 0)
				{
					this.m_SpriteRenderer.m_SpriteNum = 46 + ((int)this.m_Timer & 3);
					return;
				}
				this.m_SpriteRenderer.m_SpriteNum = 69 + ((int)this.m_Timer & 3);
				return;
			}
		}
	}

	// Token: 0x06000997 RID: 2455 RVA: 0x00057457 File Offset: 0x00055657
	public void SetNum(int num)
	{
		// SetNum and StopRoll do the same thing: store the digit and go back to the static
		// display.
		this.m_StopNum = num;
		this.m_Step = 0;
	}

	// Token: 0x06000998 RID: 2456 RVA: 0x00057467 File Offset: 0x00055667
	public void StartRoll(int num)
	{
		this.m_StopNum = num;
		this.m_Step = 1;
	}

	// Token: 0x06000999 RID: 2457 RVA: 0x00057477 File Offset: 0x00055677
	public void StopRoll(int num)
	{
		this.m_StopNum = num;
		this.m_Step = 0;
	}
}
