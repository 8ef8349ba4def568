/*
 * Plays a shrinking, fading flash when gatling mode starts. StartGatlingMode arms it, and each
 * step in state 1 unpauses the Gatling mask and scales the mesh by the fade squared.
 */
using UnityEngine;

public class wgObjGatling : wgObjPlShot
{
    float	m_Fade;

    MeshRenderer	m_MeshRenderer;

	public override void _Init()
	{
		base._Init ();

        m_MeshRenderer = GetComponent<MeshRenderer>();
		m_MeshRenderer.enabled = false;
	}

	public override void _Step()
	{
		switch(m_Step1) {
		case 0:
			break;
		case 1:
			wgObjSys.Pause(wgObjSys.PAUSE_MASK.Gatling, false);
			m_MeshRenderer.enabled = true;
			transform.SetLocalSclX(m_Fade * m_Fade * 256f);
			transform.SetLocalSclY(m_Fade * m_Fade * 256f);
			m_MeshRenderer.material.color = Vector4.Lerp(new Vector4(1f, 1f, 1f, 1f), new Vector4(1f, 0.5f, 0f, 0f), m_Fade);
			// The fade falls 0.025 per step, so the flash lasts 40 steps; at fade 0.5 the scale is
			// 64 and the color is midway to transparent orange.
			m_Fade -= 0.025f;
			if(m_Fade <= 0) {
				m_MeshRenderer.enabled = false;
				Step1Set(0);
			}
			break;
		}
	}

	public void StartGatlingMode()
	{
		m_Fade = 1.0f;
		Step1Set(1);
	}
}
