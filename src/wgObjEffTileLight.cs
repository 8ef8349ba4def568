using UnityEngine;

/// <summary>
/// Light cast on the tiled background by a blast: a W by H patch whose brightness fades from
/// Power to 0 over Time seconds of game steps, then it is released.
/// </summary>
public class wgObjEffTileLight : wgObjBase
{
	Material m_Material;
	float m_Power;
	float m_Time;
	float m_Timer;

	void OnDestroy()
	{
		if (m_Material)
		{
			DestroyImmediate(m_Material);
		}
	}

	public void SetPram(float W, float H, float Power, float Time)
	{
		transform.SetLocalSclX(W);
		transform.SetLocalSclY(H);
		m_Power = Power;
		m_Time = Time;
	}

	public override void _Init()
	{
		base._Init();
		m_Material = GetComponent<Renderer>().material;
	}

	public override void _Step()
	{
		m_Material.SetFloat("_ColorScale", m_Power * (1f - m_Timer / m_Time));
		m_Timer += 1f / 60f;
		if (m_Timer >= m_Time)
		{
			Release();
		}
	}
}
