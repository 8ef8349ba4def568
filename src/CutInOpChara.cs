/*
 * Draws one cut-in character and its shadow from a texture strip, moving it by a float position
 * that is rounded to whole units every frame. InitU or InitD chooses the upper or lower placement.
 * SetSpdX sets a per-frame drift, which Update adds to the position.
 */
using UnityEngine;
using wgUnityTransform;

/// <summary>
/// OP・EDカットインキャラクラス
/// </summary>
public class CutInOpChara : MonoBehaviour {

	//==================================================================
	//【メンバ変数】

	//インスペクタ設定
	public MeshRenderer m_Shadow;
	public int m_VOffset = 0;

	//パブリック作業変数
	private float m_SpdX = 0.0f;
	public Vector3 m_Pos;


	//==================================================================
	//【メンバ関数】

	/// <summary>
	/// 開始コールバック
	/// </summary>
	void Start(){
		//共通設定
		transform.SetLocalSclY (135.0f);
		MeshRenderer Char = GetComponent<MeshRenderer> ();
		Char.material.SetTextureScale("_MainTex", new Vector2(1.0f, 0.52734375f));
		m_Shadow.material.SetTextureScale("_MainTex", new Vector2(1.0f, 0.52734375f));
		// The offset is (135 + m_VOffset)/512, so an m_VOffset of 0 gives 0.263671875; the shadow
		// samples 0.025 lower.
		Char.material.SetTextureOffset("_MainTex", new Vector2(0.0f,        (135.0f + m_VOffset)/512.0f              ));
		m_Shadow.material.SetTextureOffset("_MainTex", new Vector2(0.0f, ((135.0f + m_VOffset)/512.0f) - 0.025f));
		m_Shadow.material.SetFloat("_AtbBank", 1.0f);
	}

	/// <summary>
	/// 更新コールバック
	/// </summary>
	void Update(){
		m_Pos.x += m_SpdX;
	}

	/// <summary>
	/// 更新後コールバック
	/// </summary>
	void LateUpdate(){
		// Floor(v + 0.5) rounds to the nearest whole number with halves going up, so 67.5 becomes
		// 68 and -0.5 becomes 0; z is left unchanged.
		transform.localPosition = new Vector3 ((float)Mathf.Floor ((float)m_Pos.x + 0.5f)
			,(float)Mathf.Floor ((float)m_Pos.y + 0.5f)
			, transform.localPosition.z);
	}

	/// <summary>
	/// 初期化(上)
	/// </summary>
	public void InitU(){
		m_Pos.y = 68.0f;
		transform.SetLocalSclX (512.0f);
	}

	/// <summary>
	/// 初期化(下)
	/// </summary>
	public void InitD(){
		m_Pos.y = -68.0f;
		// The negative X scale mirrors the lower character horizontally.
		transform.SetLocalSclX (-512.0f);
	}

	/// <summary>
	/// X速度の設定
	/// </summary>
	public void SetSpdX(float SpdX){
		m_SpdX = SpdX;
	}
}
