/*
 * Animates one help panel. A fade value between 0 and 1 moves by 1/Frame per 60 fps frame, drives
 * the panel's x offset and two shader parameters, and hides the image at 0. FadeSync reports
 * completion once the speed is back to zero.
 */
using UnityEngine;
using UnityEngine.UI;

// 操作説明パネル
public class ManualPanel : MonoBehaviour {

	Material m_MaterialInstance;
	Image m_Image;

	Vector3 m_StartPos;
	float m_Fade;
	float m_FadeSpd;
	float m_FadeOfsScale;

	void Start() {
		m_Image = GetComponentsInChildren<Image>()[0];
		m_Image.enabled = false;

		// A per-panel copy of the material, so setting _FadeVal does not touch the shared
		// material. OnDestroy destroys the copy.
		m_MaterialInstance = new Material( m_Image.material );
		m_Image.material = m_MaterialInstance;
		m_MaterialInstance.SetFloat( "_FadeVal", 0.5f );
	}
	void OnDestroy() {
		if( m_MaterialInstance ){
			DestroyImmediate( m_MaterialInstance );
		}
	}
	void Update() {
		// Clamps at 1 when fading in and at 0 otherwise, then zeroes the speed to mark the fade
		// done.
		if( m_FadeSpd > 0 ){
			m_Fade += m_FadeSpd * Time.deltaTime * 60;
			if( m_Fade >= 1.0f ){
				m_Fade = 1.0f;
				m_FadeSpd = 0;
			}
		} else {
			m_Fade += m_FadeSpd * Time.deltaTime * 60;
			if( m_Fade <= 0.0f ){
				m_Fade = 0.0f;
				m_FadeSpd = 0;
			}
		}
		RefresFade();
		m_Image.enabled = ( m_Fade > 0.0f );

	}
	void RefresFade() {
		if( m_FadeSpd > 0 ){
			// The offset is 256*(1-fade)²*scale, e.g. 64*scale at fade 0.5 and 0 at fade 1.
			transform.SetLocalPosX( 256.0f * (1.0f-m_Fade) * (1.0f-m_Fade)*m_FadeOfsScale );
		} else {
			transform.SetLocalPosX( 256.0f * (1.0f-m_Fade) * (1.0f-m_Fade)*m_FadeOfsScale );
		}
		if( m_MaterialInstance ){
			m_MaterialInstance.SetFloat( "_FadeVal", 1.0f-m_Fade );
			m_MaterialInstance.SetFloat( "_FadeRev", ( m_FadeSpd > 0 )?0:1 );
		}
	}
	/// <summary>
	/// Frame is signed: positive fades in and negative fades out, over |Frame| frames at 60 fps.
	/// </summary>
	public void StartFade( int Frame, float OfsScale = 0 ) {
		m_FadeOfsScale = OfsScale;
		m_FadeSpd = 1.0f/Frame;
		RefresFade();
	}
	public bool FadeSync() {
		return( m_FadeSpd == 0 );
	}
}
