/*
 * Follows the scroll, setting world X to the pixel-rounded negated scroll X each frame, while
 * SetQuakePosY shakes the camera around its starting local Y.
 */
using UnityEngine;

//##############################################################################
//		カメラ.
//##############################################################################
public class wgObjCamera : MonoBehaviour {
	float m_StartPosY=0;

	void Start() {
		m_StartPosY =transform.localPosition.y;
	}

	void Update () {
		if( GameMain._GameMain ) {
			this.transform.SetPosX( Mathf.Floor( -GameMain._GameMain.m_ScrollPos.x + 0.5f ) );
		}
	}

	public void SetQuakePosY( float y ) {
		this.transform.SetLocalPosY( m_StartPosY+y );
	}

}	// wgObjCamera.
