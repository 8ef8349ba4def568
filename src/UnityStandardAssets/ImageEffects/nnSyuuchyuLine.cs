/*
 * Image effect that copies the camera image and then blends a batch of triangles over it. Start
 * creates the material, caches shader property IDs and builds a mesh of identical triangles whose
 * only difference is their index in vertex z. Any per-triangle variation must therefore come from
 * the shader. OnRenderImage rebuilds the mesh when the rounded MaxInstances size changes, sets
 * blend factors, packs the ValRand settings, screen-aspect scale, centre and seed into vectors,
 * and draws the mesh into the destination. Update advances AnmSeed each running frame, so the seed
 * changes over time.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Bundles a value and a random amount with min/max bounds and a Mode number; OnRenderImage
	/// sends only Val and Rand to the material.
	/// </summary>
	[System.Serializable] public class ValRand {
		public int Mode = 0;
		public float Val = 0, ValMin = 0, ValMax = 1;
		public float Rand = 0, RandMin = 0, RandMax = 1;
		public ValRand (int mode, float val, float valmin, float valmax, float rand, float randmin, float randmax) {
			Mode = mode;
			Val = val;
			ValMin = valmin;
			ValMax = valmax;
			Rand = rand;
			RandMin = randmin;
			RandMax = randmax;
		}
	}

    [ExecuteInEditMode]
	[AddComponentMenu("nn/Image Effects/nnSyuuchyuLine(集中線)")]
    public class nnSyuuchyuLine : MonoBehaviour {
    	public Texture2D texture;
		[HideInInspector]public Shader Shader;

		public Color InColor = new Color(1, 1, 1, 0);
		public Color OutColor = new Color(1, 1, 1, 1);
		public enum BlendMode {
			Alpha,
			Add,
			Multiply,
			Primultiply,
		};
		/// <summary>
		/// Enum member names in declaration order, usable as labels for the BlendMode choices.
		/// </summary>
		public static readonly string[] BlendNames = System.Enum.GetNames (typeof(BlendMode));
		public BlendMode _BlendMode;
		public int TextureSplit = 4;
		public int TextureIndex = 0;
		public int TextureNum = 1;

        public int RandSeed = 0;
        public int MaxInstances = 100;
        public Vector2 CenterPos;
        public Vector2 CenterOfs;
		public Vector2 Scale = Vector2.one;
		public bool AutoSeedAnimation = true;
        public ValRand Step = new ValRand(0, 8, 0, 1000, 100, 0, 100);
        public ValRand SubStep = new ValRand(0, 5, 1, 100, 25, 0, 100);
		public ValRand InRadius = new ValRand(1, 50, 1, -1, 50, 0, 100);
		public ValRand OutRadius = new ValRand(1, 100, 1, -1, 0, 0, 100);
		public ValRand Width = new ValRand(1, 3, 0, 100, 0, 0, 100);
		public ValRand StartAngle = new ValRand(1, 0, 0, 100, 0, 0, 100);

		Material mMaterial;
		int AnmSeed = 0;

		// クワドのメッシュ
		private Mesh mesh;

		// 変数ID
		private int ID__SrcBlend;
		private int ID__DstBlend;
		private int ID_MainTex;
		private int ID_InColor;
		private int ID_OutColor;
		private int ID_TextureSplit;
		private int ID_CenterPosOfs;
		private int ID_Scale;
		private int ID_Step;
		private int ID_InPara;
		private int ID_OutPara;

		void OnEnable () {
		}

        void OnDisable () {
		}

		void Start () {
			mMaterial = new Material (Shader);
			mMaterial.hideFlags = HideFlags.DontSave;

            this.ID__SrcBlend = Shader.PropertyToID("__SrcBlend");
            this.ID__DstBlend = Shader.PropertyToID("__DstBlend");
            this.ID_MainTex = Shader.PropertyToID("_MainTex");
            this.ID_InColor = Shader.PropertyToID("_InColor");
            this.ID_OutColor = Shader.PropertyToID("_OutColor");
            this.ID_TextureSplit = Shader.PropertyToID("_TextureSplit");
            this.ID_CenterPosOfs = Shader.PropertyToID("_CenterPosOfs");
            this.ID_Scale = Shader.PropertyToID("_Scale");
            this.ID_Step = Shader.PropertyToID("_Step");
            this.ID_InPara = Shader.PropertyToID("_InPara");
            this.ID_OutPara = Shader.PropertyToID("_OutPara");

			ResizeMesh();
		}
		
		void Update () {
			// Time.deltaTime is 0 while Time.timeScale is 0, so the seed stops advancing during
			// such a pause.
			if (AutoSeedAnimation && Time.deltaTime != 0) {AnmSeed++;}
		}

		void ResizeMesh() {
			// 最大数の計算
			int newmax = MaxInstances;
			if (newmax < 0) {newmax = 0;}
			// Rounds up to the next multiple of 10 and always adds at least one step: 100 becomes
			// 110, 95 becomes 100 and 0 becomes 10, capped at 10000.
			newmax = (newmax / 10 +1) * 10;
			if (newmax > 10000) {newmax = 10000;}

			if (mesh != null) {
				// Each triangle uses three indices, so a count of newmax*3 means the current mesh
				// already has newmax triangles and is reused.
				if (mesh.triangles.Length == newmax * 3) {return;}
			}

			// 作ってみる
			mesh = new Mesh();
			// HideAndDontSave keeps the generated mesh out of the hierarchy and out of saved
			// scenes.
			mesh.hideFlags = HideFlags.HideAndDontSave;
			
			// 頂点群
			Vector3[] qvertices = new Vector3[newmax * 3];
			for(int i=0; i<newmax; i++) {
				// Each triangle has the same shape, and only z differs, carrying the triangle's
				// instance number.
				qvertices[i*3+0] = new Vector3(0, 0, i);
				qvertices[i*3+1] = new Vector3(1, 1, i);
				qvertices[i*3+2] = new Vector3(-1, 1, i);
			}
			
			// 頂点インデックス
			int[] qtriangles = new int[newmax * 3];
			for(int i=0; i<newmax; i++) {
				qtriangles[i*3+0] = i*3+0;
				qtriangles[i*3+1] = i*3+1;
				qtriangles[i*3+2] = i*3+2;
			}
			
			// メッシュ作成
			mesh.vertices = qvertices;
			// Vertices are assigned first so that these indices refer to existing vertices.
			mesh.triangles = qtriangles;
		}

        // 画像処理
        void OnRenderImage (RenderTexture source, RenderTexture destination) {
			// Until Start has created the material, this returns without writing the destination.
			if (mMaterial == null) {return;}

			// Runs every frame so MaxInstances changes take effect, but returns early when the
			// rounded size is unchanged.
			ResizeMesh();
			// Wraps the combined seed into 0..999; for example, RandSeed 5 with AnmSeed 1203 gives
			// 208.
			int seed = (RandSeed + AnmSeed) % 1000;

			// The image is copied first, then the triangles are blended over it.
			Graphics.Blit (source, destination);

			// Alpha gives standard transparency and Add adds alpha-weighted colour. Multiply
			// yields destination × source colour, and Primultiply expects colour already
			// multiplied by alpha.
			switch (_BlendMode) {
				case BlendMode.Alpha:
					mMaterial.SetInt(ID__SrcBlend, (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
					mMaterial.SetInt(ID__DstBlend, (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
					break;
				case BlendMode.Add:
					mMaterial.SetInt(ID__SrcBlend, (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
					mMaterial.SetInt(ID__DstBlend, (int)UnityEngine.Rendering.BlendMode.One);
					break;
				case BlendMode.Multiply:
					mMaterial.SetInt(ID__SrcBlend, (int)UnityEngine.Rendering.BlendMode.Zero);
					mMaterial.SetInt(ID__DstBlend, (int)UnityEngine.Rendering.BlendMode.SrcColor);
					break;
				case BlendMode.Primultiply:
					mMaterial.SetInt(ID__SrcBlend, (int)UnityEngine.Rendering.BlendMode.One);
					mMaterial.SetInt(ID__DstBlend, (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
					break;
			}

            mMaterial.SetTexture(ID_MainTex, texture);
			mMaterial.SetColor(ID_InColor, InColor);
			mMaterial.SetColor(ID_OutColor, OutColor);

			float ss = (float)Screen.height / Screen.width;
			// ss becomes OutRadius.Val percent of the screen diagonal measured in widths. For
			// example, at 1920×1080 the aspect term is 0.5625, sqrt(0.316+1) ≈ 1.147, and
			// OutRadius.Val 100 gives ss ≈ 1.147.
			ss = OutRadius.Val * 0.01f * Mathf.Sqrt(ss*ss + 1);
			mMaterial.SetVector(ID_TextureSplit, new Vector4(TextureSplit, TextureIndex, TextureNum, seed));
			mMaterial.SetVector(ID_CenterPosOfs, new Vector4(CenterPos.x, CenterPos.y, CenterOfs.x, CenterOfs.y));
			// The second component rescales the same length to heights: 1.147 × 1920/1080 ≈ 2.04.
			mMaterial.SetVector(ID_Scale, new Vector4(ss, ss * Screen.width / Screen.height, Scale.x, Scale.y));
			// Rand percentages are scaled by 0.01, but Step.Val and SubStep.Val are passed
			// unscaled.
			mMaterial.SetVector(ID_Step, new Vector4(Step.Val, Step.Rand * 0.01f, SubStep.Val, SubStep.Rand * 0.01f));
			mMaterial.SetVector(ID_InPara, new Vector4(InRadius.Val * 0.01f, InRadius.Rand * 0.01f, StartAngle.Val * 0.01f, StartAngle.Rand * 0.01f));
			mMaterial.SetVector(ID_OutPara, new Vector4(OutRadius.Val * 0.01f, OutRadius.Rand * 0.01f, Width.Val * 0.01f, Width.Rand * 0.01f));

			// DrawMeshNow draws with the pass set here, so SetPass must come first.
			mMaterial.SetPass(0);
			RenderTexture.active = destination;
			// With the identity matrix, no object transform is applied to the mesh's raw vertex
			// values.
			Graphics.DrawMeshNow(mesh, Matrix4x4.identity);
		}

		// 中心から三角形を描く
		//    fxMaterial.SetPass(0) が事前に呼ばれていないと動かない
		static void CustomGraphicsBlit (RenderTexture dest, Material fxMaterial, int step) {
			RenderTexture.active = dest;

			GL.PushMatrix ();
			GL.LoadOrtho (); // Note: z value of vertices don't make any difference because we are using ortho projection
			
			// A step of zero or less still draws one triangle.
			if (step <= 0) {step = 1;}
			GL.Begin (GL.TRIANGLES);
			for (int i=0; i<step; i++)
			{
				// Same triangle shape as the mesh in ResizeMesh, with the index in z, but the two
				// upper vertices are in the opposite order.
				GL.Vertex3( 0,  0, i);
				GL.Vertex3(-1,  1, i);
				GL.Vertex3( 1,  1, i);
			}
			GL.End ();
			GL.PopMatrix ();
		}
    }
}
