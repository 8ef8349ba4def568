/*
 * Radial blur image effect. The blur center is kept in a -1..1 range relative to the screen center
 * and turned into a 0..1 texture position at render time. The frame is then drawn through the blur
 * material as a fan of triangles around that point. LateUpdate clamps the values each frame,
 * SetBlur lets callers set the center and strength, and OnRenderImage sets the material parameters
 * before drawing.
 */
using System;
using UnityEngine;


namespace UnityStandardAssets.ImageEffects{
	[ExecuteInEditMode]
	[RequireComponent(typeof(Camera))]
	[AddComponentMenu("nn/Image Effects/nnRadialBlur")]
	public class nnRadialBlur : PostEffectsBase {
		
		[Range(0.0f,10.0f)]
		float StartDistance ;
		
		public Shader BlurShader ;

		private Material BlurMaterial ;
		private float Aspect ;
		public Vector2 CenterPos = new Vector2(0,0) ;
		public float Power = 1.0f ;
		public float Scale = 1.0f ;

		private float Scl = 1.0f ;
		private float InnerSize = 2.2f ;
		private int Divisions = 45 ;

		private Vector4 Vec = new Vector4(0,0,0,0) ;
		
		/// <summary>
		/// Returns false and turns the effect off when the platform or shader is unsupported;
		/// OnRenderImage then copies the source unchanged.
		/// </summary>
		public override bool CheckResources(){
			CheckSupport(true);
			BlurMaterial = CheckShaderAndCreateMaterial(BlurShader,BlurMaterial);
			if (! isSupported) {
				ReportAutoDisable ();
			}
			return isSupported;
		}
		

		void LateUpdate(){
			if (Power <= 0 ){
				Power = 0 ;
			}
			if (CenterPos.x <= -1.0f){
				CenterPos.x = -1.0f ;
			}
			if (CenterPos.x >= 1.0f){
				CenterPos.x = 1.0f ;
			}
			if (CenterPos.y <= -1.0f){
				CenterPos.y = -1.0f ;
			}
			if (CenterPos.y >= 1.0f){
				CenterPos.y = 1.0f ;
			}
			if (Scale <= 0){
				Scale = 0 ;
			}
		}
		
		public void SetBlur(Vector2 Pos,float Intensity){
			if (Intensity <= 0){
				Intensity = 0 ;
			}
			Power = Intensity ;
			CenterPos = Pos ;
		}

		/// <summary>
		/// Takes a pixel offset from the screen center: on a 1920-wide screen, W 480 gives
		/// CenterPos.x = 480/960 = 0.5. The result is not clamped here, only in the next
		/// LateUpdate.
		/// </summary>
		public void SetBlur(float W,float H,float Intensity){
			if (Intensity <= 0){
				Intensity = 0 ;
			}
			float Height = Screen.height;
			float Width = Screen.width;
			Power = Intensity ;
			CenterPos.x = W / (Width / 2.0f) ;
			CenterPos.y = H / (Height / 2.0f) ;
		}
		
		// Called by camera to apply image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination) {
			if (!CheckResources ()) {
				Graphics.Blit (source, destination);
				return ;
			}


			float Height = Screen.currentResolution.height;
			float Width = Screen.currentResolution.width;

			Vector2 TargetDegree = new Vector2(Width / 2.0f,Height / 2.0f) ;
			
			float Mg = TargetDegree.magnitude ;
			
			Scl = 1.0f ; 

			float W = Width / 2.0f ;
			float H = Height / 2.0f ;
			float px = W * CenterPos.x  ;
			float py = H * CenterPos.y ;

				// A center outside the half-size rectangle is pulled back to its edge along the
				// line from the screen center. The other axis is scaled by the same ratio, so the
				// direction stays the same.
				if (px < -W){
					py = py * -W / px ;
					px = -W ;
				}
				if (px > W){
					py = py * W / px ;
					px = W ;
				}
				
				if (py < -H){
					px = px * -H / py ;
					py = -H ;
				}
				if (py > H){
					px = px * H / py ;
					py = H ;
				}
			
				// Shifts from center-origin pixels to 0..Width and 0..Height, then divides to get
				// a 0..1 position; z and w hold the size of one pixel in that space.
				px += W ;
				py += H ;

				Vec.x = px / Width ;
				Vec.y = py / Height ;
				Vec.z = 1.0f / Width ;
				Vec.w = 1.0f / Height ;
				
				BlurMaterial.SetVector("_PixelParam",Vec) ;

			if (Power <= 0){
				Power = 0 ;
			}
			BlurMaterial.SetFloat("_Power",Power * 25.0f) ;
			BlurMaterial.SetFloat("_StartDistance",StartDistance) ;
			// Aspect must be read before CustomGraphicsBlit runs, because it divides the
			// horizontal rim radius by it.
			Aspect = GetComponent<Camera>().aspect ;
			BlurMaterial.SetFloat("_Test",1.0f / Aspect) ;
			
			CustomGraphicsBlit(source,destination,BlurMaterial ) ;
			
		}
		

		/// <summary>
		/// Draws a triangle strip that alternates rim and center vertices, forming a fan of 45
		/// slices of 8 degrees each; the last rim vertex, at angle 0, closes the gap. Vertices are
		/// in the 0..1 orthographic space, with a rim radius of 2.2 vertically and 2.2/Aspect
		/// horizontally.
		/// </summary>
		void CustomGraphicsBlit(RenderTexture source, RenderTexture dest, Material fxMaterial){
			
			
			RenderTexture.active = dest;
			
			float theta = 0;
			fxMaterial.SetTexture ("_MainTex", source);
			GL.PushMatrix ();
			GL.LoadOrtho (); // カメラのパラメータを平行投影にセットする
			fxMaterial.SetPass (0);
			GL.Begin (GL.TRIANGLE_STRIP);
			for (int i = 0; i < Divisions; ++i) {
				
				float X  = ( Vec.x + Mathf.Sin (Mathf.Deg2Rad * theta) * (InnerSize / Aspect * Scl)  ) ;
				float Y  = ( Vec.y + Mathf.Cos (Mathf.Deg2Rad * theta) * (InnerSize   * Scl) ) ;

				theta += 360.0f / Divisions;

				GL.Vertex3 (X, Y, 0);
				GL.Vertex3 (	Vec.x, Vec.y, 0);
			}
				
			float X2  = (Vec.x  + Mathf.Sin (Mathf.Deg2Rad * 0) * (InnerSize / Aspect * Scl) ) ;
			float Y2  = (Vec.y  + Mathf.Cos (Mathf.Deg2Rad * 0) * (InnerSize  * Scl) ) ;
			
			GL.Vertex3 (	X2, 					Y2, 0);
			GL.Vertex3 (	Vec.x, Vec.y, 0);
			
			
			GL.End ();
			GL.PopMatrix ();
		}
	}
}
