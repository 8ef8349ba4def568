using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

// Token: 0x02000247 RID: 583
public class ThankYouForPlaying : MonoBehaviour
{
	// Token: 0x04000D3C RID: 3388
	public Image m_BackGround;

	// Token: 0x06000F3C RID: 3900 RVA: 0x0006B703 File Offset: 0x00069903
	private void Awake()
	{
		Common.LoadScene();
	}

	// Token: 0x06000F3D RID: 3901 RVA: 0x0006B70A File Offset: 0x0006990A
	private void Start()
	{
		this.m_BackGround.gameObject.SetActive(true);
		base.StartCoroutine("StartSeq");
	}

	// Token: 0x06000F3E RID: 3902 RVA: 0x0006B723 File Offset: 0x00069923
	public IEnumerator StartSeq()
	{
		// Fading out over zero time starts the screen black, so the fade-in below reveals it.
		Common.FadeOut(0f);
		yield return new WaitForSeconds(0.5f);
		Common.FadeIn(1.5f);
		// FadeSync is polled once per frame until the fade reports done, so the wait covers the
		// full 1.5 s fade.
		while (!Common.FadeSync())
		{
			yield return null;
		}
		yield return new WaitForSeconds(3f);
		Common.FadeOut(1.5f);
		while (!Common.FadeSync())
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		// The scene loads only after the screen is black again, so the switch is hidden.
		SceneManager.LoadScene("Title");
		yield break;
	}
}
