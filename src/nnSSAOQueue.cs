/*
 * Adds a screen-space pass to this object's camera through a command buffer run before forward
 * opaque geometry, plus a full-screen quad drawn with its own material at a chosen render queue.
 * Update pushes projection-derived constants and settings to both materials every frame. The first
 * time this camera renders the object, OnWillRenderObject records one buffer that renders with
 * pass 0 of the second material into a temporary target, blurs it with pass 1 and publishes it as
 * _GrabSSAOPriTexture. Cleanup removes that buffer when the component is disabled or inactive.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[AddComponentMenu("nn/Image Effects/nnSSAO(Queue)")]
public class nnSSAOQueue : MonoBehaviour
{
	public Texture2D rand;

	Mesh mMesh;

	[HideInInspector] [SerializeField] Shader         mPriShader;
	[HideInInspector] [SerializeField] Shader         mMeshShader;

	Material          mMeshMaterial;
	Material          mPriMaterial;
	Camera            mTgtCam;
	CommandBuffer     mCommandBuffer;

	/// <summary>
	/// Shader property IDs, looked up once in OnEnable so Update passes integers instead of
	/// strings.
	/// </summary>
	int ID_Scale;
	int ID_Color;
	int ID_ProjInfo;
	int ID_MainTex_TexelSize2;
	int ID_ProjectionInv;
	int ID_Rand;
	int ID_Radius;
	int ID_Radius2;
	int ID_Intensity;
	int ID_BlurFilterDistance;
	int ID_FadeRange;

	// 効果の強さ(0.0～3.0).
	[Range(0.0f, 3.0f)] public float intensity = 0.5f;

	// 描画半径(0.1～3.0).
	[Range(0.1f, 3.0f)] public float radius = 0.2f;

	// ブラー回数（0は掛けない）.
	[Range(0, 3)] public int blurIterations = 1;

	// 0までの距離（5は1.25）.
	[Range(0.0f, 5.0f)] public float blurFilterDistance = 1.25f;

	// 描画フェードの開始距離.
	public float FadeNear = 100.0f;

	// 描画フェードの終了距離.
	public float FadeFar = 200.0f;

	// SSAOの描画色.
	public Color SSAOColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);

	// メッシュスケール
	[HideInInspector] [Range(0.0f, 1.0f)] public float Scale  = 1.0f;

	// RenderQueue.
	public int RenderQueue = 2200;

	/// <summary>
	/// Detaches the recorded command buffer from the camera and drops it, so the next render
	/// records a new one. Does nothing when none is attached.
	/// </summary>
	private void Cleanup()
	{
		if (mCommandBuffer != null)
		{
			mTgtCam.RemoveCommandBuffer(CameraEvent.BeforeForwardOpaque , mCommandBuffer);
			mCommandBuffer = null;
		}
	}

	void Start()
	{
		if (this.mMeshMaterial == null)
		{
			// Materials are flagged DontSave so they are not written into the scene; OnDestroy
			// frees both.
			this.mMeshMaterial = new Material(this.mMeshShader);
			this.mMeshMaterial.hideFlags = HideFlags.DontSave;
			this.GetComponent<MeshRenderer>().material = this.mMeshMaterial;
		}

		if (this.mPriMaterial == null)
		{
			this.mPriMaterial = new Material(this.mPriShader);
			this.mPriMaterial.hideFlags = HideFlags.DontSave;
		}
	}


	public void OnEnable()
	{
		ID_Scale = Shader.PropertyToID("_Scale");
		ID_Color = Shader.PropertyToID("_Color");
		ID_ProjInfo = Shader.PropertyToID("_ProjInfo");
		ID_MainTex_TexelSize2 = Shader.PropertyToID("_MainTex_TexelSize2");
		ID_ProjectionInv = Shader.PropertyToID("_ProjectionInv");
		ID_Rand = Shader.PropertyToID("_Rand");
		ID_Radius = Shader.PropertyToID("_Radius");
		ID_Radius2 = Shader.PropertyToID("_Radius2");
		ID_Intensity = Shader.PropertyToID("_Intensity");
		ID_BlurFilterDistance = Shader.PropertyToID("_BlurFilterDistance");
		ID_FadeRange = Shader.PropertyToID("_FadeRange");
		
		mMesh = new Mesh();
		mMesh.name = "SSAO(Queue)Mesh";
		// A quad from -1 to 1 in X and Y, with UVs matching the positions, split into two
		// triangles.
		mMesh.vertices = new Vector3[] {
			new Vector3(-1, -1, 0),
			new Vector3( 1, -1, 0),
			new Vector3( 1,  1, 0),
			new Vector3(-1,  1, 0)
		};

		mMesh.uv = new Vector2[] {
			new Vector2(-1, -1),
			new Vector2( 1, -1),
			new Vector2( 1,  1),
			new Vector2(-1,  1)
		};

		mMesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		// Bounds 1000 units wide, far larger than the quad, so culling by bounds keeps it drawn
		// over a wide range of camera positions.
		mMesh.bounds = new Bounds(Vector3.zero , Vector3.one * 1000.0f);

		GetComponent<MeshFilter>().sharedMesh = mMesh;

		GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
		GetComponent<MeshRenderer>().receiveShadows = false;
		mTgtCam = GetComponent<Camera>();
		// mTgtCam is assigned just before Cleanup, which needs it to detach a buffer left from an
		// earlier enable.
		Cleanup();
	}

	public void OnDisable()
	{
		Cleanup();
		if (mMeshMaterial)
		{
			// 影響無い値で初期化しておく.
			mMeshMaterial.SetFloat("_Scale" , 0);
		}
	}

	void OnDestroy()
	{
		if (mMeshMaterial)
		{
			DestroyImmediate(mMeshMaterial);
		}
		if (mPriMaterial)
		{
			DestroyImmediate(mPriMaterial);
		}
	}

	void Update()
	{
		// メッシュマテリアルパラメータ.
		if (mMeshMaterial)
		{
			mMeshMaterial.SetFloat(ID_Scale , Scale);
			mMeshMaterial.SetColor(ID_Color , SSAOColor);
			mMeshMaterial.renderQueue = RenderQueue;
		}

        if (mPriMaterial)
        {
			// 視体積
			Matrix4x4 P = GetComponent<Camera>().projectionMatrix;
			Matrix4x4 InvP = P.inverse;
			Vector4 ProjInfo = new Vector4((-2.0f / (Screen.width * P[0])), (-2.0f / (Screen.height * P[5])), ((1.0f - P[2]) / P[0]), ((1.0f + P[6]) / P[5]));
			Vector4 TexelSize2 = new Vector4((1.0f / Screen.width), (1.0f / Screen.height), (float)Screen.width, (float)Screen.height);

			mPriMaterial.SetVector(ID_ProjInfo , ProjInfo);
			mPriMaterial.SetVector(ID_MainTex_TexelSize2 , TexelSize2);
			mPriMaterial.SetMatrix(ID_ProjectionInv , InvP);
			mPriMaterial.SetTexture(ID_Rand ,rand);
			mPriMaterial.SetFloat(ID_Radius , this.radius);
			mPriMaterial.SetFloat(ID_Radius2 , this.radius * this.radius);
			mPriMaterial.SetFloat(ID_Intensity , this.intensity);
			mPriMaterial.SetFloat(ID_BlurFilterDistance , this.blurFilterDistance);
			// The z component is 1 / (FadeFar - FadeNear), so the defaults 100 and 200 give 0.01.
			mPriMaterial.SetVector(ID_FadeRange , new Vector4(this.FadeNear , this.FadeFar , 1.0f / (this.FadeFar - this.FadeNear) , 0.0f));

        }
	}

    void OnWillRenderObject()
	{
        // SSAO処理.
		bool Act = (gameObject.activeInHierarchy && enabled);

        // Inactive or disabled components detach their buffer here as well.
        if (!Act)
        {
			Cleanup();
			return;
        }

        if (!Camera.current)
        {
            return;
        }

        if (!mTgtCam)
        {
            return;
        }

        // Only this object's own camera records the buffer; other cameras, including scene views,
        // return here.
        if (mTgtCam != Camera.current)
        {
            return;
        }

        if (this.mPriMaterial == null)
        {
			return;
        }

        // The buffer is recorded once and reused, so later changes to blurIterations take effect
        // only after Cleanup has cleared it, as on disable and enable.
        if (mCommandBuffer != null)
        {
            return;
        }

        // CommandBuffer アタッチ.
		var Buf = mCommandBuffer = new CommandBuffer();
		Buf.name = "nnSSAO Pri Process";
		int Rt1 = Shader.PropertyToID("tmpRt1");
		int Rt2 = Shader.PropertyToID("tmpRt2");
		// Width and height of -1 mean the camera's full pixel size, and -(i + 1) divides it by i +
		// 1. Blur iteration 0 therefore stays full size, 1 works at half and 2 at a third.
		Buf.GetTemporaryRT(Rt1 , -1 , -1 , 0 , FilterMode.Bilinear);
		Buf.Blit((RenderTargetIdentifier)BuiltinRenderTextureType.CurrentActive , Rt1 , this.mPriMaterial , 0);

		// ブラー調整
		for(int i = 0 ; i < blurIterations ; i++)
		{
			// Each iteration blurs horizontally into Rt2, then vertically back into Rt1 at the
			// same size, releasing the source after each step, so Rt1 always holds the latest
			// result.
			Buf.SetGlobalVector("_Axis" , (Vector4)new Vector2(1.0f , 0.0f));
			Buf.GetTemporaryRT(Rt2 , -(i + 1) , -(i + 1) , 0 , FilterMode.Bilinear);
			Buf.Blit(Rt1 , Rt2, this.mPriMaterial, 1);
			Buf.ReleaseTemporaryRT(Rt1);

			Buf.SetGlobalVector("_Axis" , (Vector4)new Vector2(0.0f , 1.0f));
			Buf.GetTemporaryRT(Rt1 , -(i + 1) , -(i + 1) , 0 , FilterMode.Bilinear);
			Buf.Blit(Rt2, Rt1, this.mPriMaterial, 1);
			Buf.ReleaseTemporaryRT(Rt2);
		}

		// Sets the result as a global texture before releasing the temporary target, so materials
		// drawn later in this camera's frame can sample it by that name.
		Buf.SetGlobalTexture("_GrabSSAOPriTexture" , (RenderTargetIdentifier)Rt1);
		Buf.ReleaseTemporaryRT(Rt1);

		mTgtCam.AddCommandBuffer(CameraEvent.BeforeForwardOpaque , Buf);
	}
}
