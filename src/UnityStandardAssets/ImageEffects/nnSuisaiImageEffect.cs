/*
 * Image effect that draws a frame overlay over the camera image. Update advances a timer and steps
 * TexIndex through four alpha textures at a randomised interval. OnRenderImage binds the source,
 * the current and next alpha textures, a cosine cross-fade weight and the colour and noise
 * settings to a material built in Start. It then draws the inner rectangle with pass 0 and the
 * eight surrounding border quads with pass 2 directly into the destination.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [ExecuteInEditMode]
    [AddComponentMenu("nn/Image Effects/nnSuisai(水彩フレームを合成)")]
    public class nnSuisaiImageEffect : MonoBehaviour {
        [HideInInspector]public Shader Shader;
        public Texture2D texture;
        /// <summary>
        /// The Vector4 becomes a Color through Unity's implicit conversion.
        /// </summary>
        public Color _Color = new Vector4(1, 0.95f, 0.9f, 1);
        [HideInInspector]public Texture2D mTex0;
        [HideInInspector]public Texture2D mTex1;
        [HideInInspector]public Texture2D mTex2;
        [HideInInspector]public Texture2D mTex3;
        [HideInInspector]public Texture2D mNoizeTex;
        [Range(0.1f, 10)] public float AnmSpeed = 1;
        [Range(0, 1)] public float AnmRand = 0.5f;
        [Range(0.5f, 1.5f)] public float AlphaUVScale = 1;
        public Vector2 FrameSize = new Vector2 (0.15f, 0.15f);

        Material mMaterial;
        int TexIndex = 0;
        float TexTimer = 0;
        float TexStep = 1;

        public bool isDebug;

        private RenderTexture mFeedbackTex = null;

        private Texture2D[] TexTbl;

		void Start () {
			// TexTbl holds the four references as they are at Start, so reassigning mTex0 to mTex3
			// later does not change it.
			TexTbl = new Texture2D[]{mTex0, mTex1, mTex2, mTex3};

			// Until this material exists, OnRenderImage just copies the image through.
			mMaterial = new Material (Shader);
			mMaterial.hideFlags = HideFlags.DontSave;

            // Property IDs are looked up once here, so each frame sets values by int.
            ID_MainTex = Shader.PropertyToID("_MainTex");
            ID_FeedbackTex = Shader.PropertyToID("_FeedbackTex");
            ID_TexRGB = Shader.PropertyToID("_TexRGB");
            ID_TexAlpA = Shader.PropertyToID("_TexAlpA");
            ID_TexAlpB = Shader.PropertyToID("_TexAlpB");
            ID_AlpFade = Shader.PropertyToID("_AlpFade");
            ID_AlphaUVScale = Shader.PropertyToID("_AlphaUVScale");
            ID_Color = Shader.PropertyToID("_Color");
            ID_NoizeTex = Shader.PropertyToID("_NoizeTex");
        }
        private int ID_MainTex;
        private int ID_FeedbackTex;
        private int ID_TexRGB;
        private int ID_TexAlpA;
        private int ID_TexAlpB;
        private int ID_AlpFade;
        private int ID_AlphaUVScale;
        private int ID_Color;
        private int ID_NoizeTex;

        void OnDisable () {
		}
		
        void Update () {
            // テクスチャ変更を計算
            TexTimer += Time.deltaTime;
            if (TexTimer >= TexStep) {
                // The next interval is 1/(AnmSpeed·k) with k between 1−AnmRand and 1+AnmRand. For
                // example, AnmSpeed 1 and AnmRand 0.5 give k from 0.5 to 1.5, so each texture
                // lasts about 0.67 to 2 seconds.
                TexStep = (1f / (AnmSpeed * (1 + (Random.value - 0.5f) * AnmRand * 2)));
                // Resetting to 0 drops any overshoot past the old TexStep.
                TexTimer = 0;
                // The modulo wraps the index, so with four textures it runs 0, 1, 2, 3, 0.
                TexIndex = (TexIndex + 1) % TexTbl.Length;
            }
        }

        // 画像処理
        void OnRenderImage (RenderTexture source, RenderTexture destination) {
			if (mMaterial == null) {
				Graphics.Blit (source, destination);
                return;
			}

            // 変数
            mMaterial.SetTexture(ID_MainTex, source);
            mMaterial.SetTexture(ID_FeedbackTex, mFeedbackTex);
            mMaterial.SetTexture(ID_TexRGB, texture);
            // A is the texture now showing and B is the next one in the cycle, so the shader
            // receives both ends of the current fade.
            mMaterial.SetTexture(ID_TexAlpA, TexTbl[TexIndex]);
            mMaterial.SetTexture(ID_TexAlpB, TexTbl[(TexIndex+1) % TexTbl.Length]);

            // コサインほぅかん
            float alpfade = Mathf.Cos(3.1415926535897f * (1 - TexTimer / TexStep)) * 0.5f + 0.5f;
            mMaterial.SetFloat(ID_AlpFade, alpfade);
            mMaterial.SetFloat(ID_AlphaUVScale, AlphaUVScale);

            mMaterial.SetVector(ID_Color, _Color);
            mMaterial.SetTexture(ID_NoizeTex, mNoizeTex);

            // Draws directly into destination instead of using Blit, so only the quads below write
            // to it.
            RenderTexture.active = destination;

			// フレーム in
            mMaterial.SetPass(0);
            // With FrameSize (0.15, 0.15), the inner rectangle spans 0.15 to 0.85 on each axis.
            DrawFrameIn(FrameSize.x, FrameSize.y, 1-FrameSize.x, 1-FrameSize.y);
            // フレーム out
            mMaterial.SetPass(2);
            // This pass covers the border around that rectangle, so the two draws together tile
            // the whole 0..1 screen without overlap.
            DrawFrameOut(FrameSize.x, FrameSize.y, 1-FrameSize.x, 1-FrameSize.y);
		}

		/// <summary>
		/// Splits the screen into a 3×3 grid at l and r horizontally and at t and b vertically,
		/// then draws the eight outer cells and leaves out the centre cell that DrawFrameIn fills.
		/// </summary>
		static void DrawFrameOut (float l, float t, float r, float b) {
			// LoadOrtho maps 0..1 to the whole target, and PushMatrix/PopMatrix leave the caller's
			// matrices unchanged afterwards.
			GL.PushMatrix();
			GL.LoadOrtho();
			
			GL.Begin(GL.QUADS);
			GL.Vertex3(0, 0, 0);
			GL.Vertex3(l, 0, 0);
			GL.Vertex3(l, t, 0);
			GL.Vertex3(0, t, 0);

			GL.Vertex3(l, 0, 0);
			GL.Vertex3(r, 0, 0);
			GL.Vertex3(r, t, 0);
			GL.Vertex3(l, t, 0);

			GL.Vertex3(r, 0, 0);
			GL.Vertex3(1, 0, 0);
			GL.Vertex3(1, t, 0);
			GL.Vertex3(r, t, 0);

			GL.Vertex3(0, t, 0);
			GL.Vertex3(l, t, 0);
			GL.Vertex3(l, b, 0);
			GL.Vertex3(0, b, 0);

			GL.Vertex3(r, t, 0);
			GL.Vertex3(1, t, 0);
			GL.Vertex3(1, b, 0);
			GL.Vertex3(r, b, 0);

			GL.Vertex3(0, b, 0);
			GL.Vertex3(l, b, 0);
			GL.Vertex3(l, 1, 0);
			GL.Vertex3(0, 1, 0);

			GL.Vertex3(l, b, 0);
			GL.Vertex3(r, b, 0);
			GL.Vertex3(r, 1, 0);
			GL.Vertex3(l, 1, 0);

			GL.Vertex3(r, b, 0);
			GL.Vertex3(1, b, 0);
			GL.Vertex3(1, 1, 0);
			GL.Vertex3(r, 1, 0);

			GL.End();
			GL.PopMatrix();
		}

        /// <summary>
        /// Draws the single centre cell of the same grid used by DrawFrameOut.
        /// </summary>
        static void DrawFrameIn (float l, float t, float r,  float b) {
			GL.PushMatrix();
			GL.LoadOrtho();
			
			GL.Begin(GL.QUADS);
			GL.Vertex3(l, t, 0);
			GL.Vertex3(r, t, 0);
			GL.Vertex3(r, b, 0);
			GL.Vertex3(l, b, 0);

			GL.End();
			GL.PopMatrix();
		}
    }
}
