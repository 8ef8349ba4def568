/*
 * Drives one character strip of the stage-clear screen: Init gives it a material and color, sizes
 * and places it for the player count, copies the setup to its shadow and parks it at x -512, and
 * In then eases it toward x 32.
 */
using System.Collections;
using UnityEngine;

public class CutInStageClearChara : MonoBehaviour
{
	public MeshRenderer m_Shadow;

	private MeshRenderer m_MeshRenderer;

	private void Start()
	{
	}

	/// <summary>
	/// InitU and InitD place the strip at y 68 or -68, with X scale 512 or mirrored -512.
	/// </summary>
	public void InitU()
	{
		base.transform.SetPosY(68f);
		base.transform.SetLocalSclX(512f);
	}

	public void InitD()
	{
		base.transform.SetPosY(-68f);
		base.transform.SetLocalSclX(-512f);
	}

	/// <summary>
	/// Index picks the slot: four players get Y centres 101.25, 33.75, -33.75 and -101.25, each 68
	/// high, and the offset and scale crop the matching texture band.
	/// </summary>
	public void Init(int PlayerNum, int Index, Material material, int Color)
	{
		m_MeshRenderer = GetComponent<MeshRenderer>();
		m_MeshRenderer.material = material;
		m_MeshRenderer.material.SetFloat("_Atb", Color * 2);
		switch (PlayerNum)
		{
		case 0:
			base.transform.SetLocalSclY(256f);
			base.transform.SetPosY(0f);
			m_MeshRenderer.material.SetTextureOffset("_MainTex", new Vector2(1f, 0.05f));
			m_MeshRenderer.material.SetTextureScale("_MainTex", new Vector2(1f, 1f));
			break;
		case 1:
			base.transform.SetLocalSclY(135f);
			base.transform.SetPosY(67.5f - (float)(135 * Index));
			m_MeshRenderer.material.SetTextureOffset("_MainTex", new Vector2(1f, 0.35f));
			m_MeshRenderer.material.SetTextureScale("_MainTex", new Vector2(1f, 0.52734375f));
			break;
		case 2:
			base.transform.SetLocalSclY(90f);
			base.transform.SetPosY(90f - (float)(90 * Index));
			m_MeshRenderer.material.SetTextureOffset("_MainTex", new Vector2(1f, 0.48f));
			m_MeshRenderer.material.SetTextureScale("_MainTex", new Vector2(1f, 0.3515625f));
			break;
		case 3:
			base.transform.SetLocalSclY(68f);
			base.transform.SetPosY(101.25f - 67.5f * (float)Index);
			m_MeshRenderer.material.SetTextureOffset("_MainTex", new Vector2(1f, 0.55f));
			m_MeshRenderer.material.SetTextureScale("_MainTex", new Vector2(1f, 0.265625f));
			break;
		}
		// The shadow reuses the character's band, shifted 0.01 down in V, with _Atb 0 and _AtbBank
		// 1.
		m_Shadow.material = m_MeshRenderer.material;
		m_Shadow.material.SetFloat("_Atb", 0f);
		m_Shadow.material.SetFloat("_AtbBank", 1f);
		Vector2 textureOffset = m_MeshRenderer.material.GetTextureOffset("_MainTex");
		textureOffset.y -= 0.01f;
		m_Shadow.material.SetTextureOffset("_MainTex", textureOffset);
		base.transform.SetPosX(-512f);
	}

	public void In()
	{
		StartCoroutine("InSeq");
	}

	public IEnumerator InSeq()
	{
		for (float i = 32f; i >= 0f; i -= Time.deltaTime * 60f)
		{
			// Each 60 fps frame closes 15% of the gap to 32, and the exponent keeps that
			// per-second rate at other frame rates. From -512 the first step gives -430.4, and
			// after about 32 frames roughly 3 units remain.
			base.transform.SetPosX(Mathf.Lerp(32f, base.transform.position.x, Mathf.Pow(0.85f, Time.deltaTime * 60f)));
			yield return null;
		}
	}
}
