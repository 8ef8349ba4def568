/*
 * Fading flash: SetPara sets the step count, radius, gamma and an RGB color scaled by Scale. Each
 * step writes the color, count/frames raised to the gamma as _ColorScale and the radius as X and Y
 * scale, then releases once the count drops below zero, so Frame 64 runs 65 steps from 1.0 down to
 * 0.
 */
using UnityEngine;

//##############################################################################
//		四角形のエフェクト.
//##############################################################################
public class wgObjEffFlash : wgObjBase {
	Material	m_Material;

	Color		m_Color  =Color.white;
	float		m_Scale  =5.0f;
	float		m_Rad    =256;
	float		m_Gamma  =1.0f;
	int			m_Frame  =64;
	int			m_Count  =64;

	void OnDestroy() {
		if( m_Material ) {
			DestroyImmediate( m_Material );
		}
	}

	public override void _Init() {
		base._Init();
		// Renderer.material makes a per-object copy of the material, which OnDestroy destroys.
		m_Material =GetComponent<Renderer>().material;
	}

	public void SetPara( int Frame, float Rad, float Scale, float Gamma, Vector3 RGB ) {
		m_Frame =Frame;				// 動作フレーム.
		m_Count =Frame;
		m_Rad =Rad;					// 半径.
		m_Gamma=Gamma;				// ガンマ値.
		m_Color.r =RGB.x * Scale;	// Ｒ.
		m_Color.g =RGB.y * Scale;	// Ｇ.
		m_Color.b =RGB.z * Scale;	// Ｂ.
		m_Color.a =1f;
	}

	void Refresh( float Val ) {
		m_Material.SetColor("_Color", m_Color);
		m_Material.SetFloat("_ColorScale", Mathf.Pow( Val, m_Gamma ));
		this.transform.SetLocalSclX( m_Rad );
		this.transform.SetLocalSclY( m_Rad );
	}

	//############################################################################
	//		動作.
	//############################################################################
	public override void _Step() {
		Refresh( (float)m_Count/(float)m_Frame );
		m_Count--;
		if( m_Count < 0 ) {
			Release();
		}
	}

}	// wgObjEffFlash.
