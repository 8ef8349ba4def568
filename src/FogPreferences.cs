/*
 * Pushes per-stage fog and effect settings into global shader properties. SceneEffectParameter
 * holds scene-wide fade distances and an ambient color in static fields. Its static constructor
 * copies these into shader globals, and Instance finds or creates the component lazily.
 * FogPreferences copies the scene's RenderSettings fog once, on its first Awake. After that it
 * copies its effect fields into SceneEffectParameter and the shader every frame, and before each
 * camera renders it rebuilds the Z-distance and Y-height fog vectors from that camera.
 */
using UnityEngine;


[ExecuteInEditMode]
[System.Serializable]
public class SceneEffectParameter : MonoBehaviour 
{
	[SerializeField]
	public static Color SceneAmbientColor = new Color(1,1,1,1) ;
	[SerializeField]
	public static float FadeInStart = 2.0f ;
	[SerializeField]
	public static float FadeInEnd = 10.0f ;
	[SerializeField]
	public static float FadeOutStart = 30.0f ;
	[SerializeField]
	public static float FadeOutEnd = 30.0f ;
	
	static private SceneEffectParameter mInstance ;
	/// <summary>
	/// Runs once, the first time the type is touched, so the globals hold these static defaults
	/// until FogPreferences.Update overwrites them; the vector packs fade-in start, fade-in end,
	/// fade-out start and fade-out end in x, y, z and w.
	/// </summary>
	static SceneEffectParameter()
	{
		//FadeIn(開始距離,完了距離)
		//FadeOut(開始距離,完了距離)
		
		Shader.SetGlobalColor("_EffAmbient", SceneAmbientColor ) ;
		Vector4 gv = new Vector4( FadeInStart , FadeInEnd ,  FadeOutStart ,  FadeOutEnd   ) ;
		Shader.SetGlobalVector("_EffZFadePara",gv );
	}
	public static SceneEffectParameter Instance
	{
		get
		{
			// Looks for an existing component in the scene first and creates a new GameObject only
			// when none is found, then caches the result; if that object is destroyed, Unity's
			// null comparison makes the next access search again.
			if ( mInstance == null )
			{
				mInstance = FindObjectOfType<SceneEffectParameter>() ;
				if ( mInstance == null )
				{
					mInstance = new GameObject("SceneEffectParameter").AddComponent<SceneEffectParameter>() ;
				}
			}
			return mInstance ;
		}
	}
}

////////////////////////////////////////////////////
//フォグ用管理クラス ステージによって調整
//
////////////////////////////////////////////////////

[ExecuteInEditMode]
[System.Serializable]
public class FogPreferences : MonoBehaviour 
{
	[SerializeField]
	public Color FogCol = new Color( 1 , 1 , 1 , 0.5f ) ; //フォグ色
	[SerializeField]
	public Color FogCol2 = new Color( 1 , 1 , 1 , 0.5f ) ; //フォグ色(グラフェン)
	
	[SerializeField]
	public float SkyB ; //遠景の明るさ係数
	[SerializeField]
	public float SkyP ; //遠景の明るさPowParam
		
	[SerializeField]
	public float HDRScale = 1.0f ; //フォグのＨＤＲスケール調整

	[SerializeField]
	public float ZfogS ; //Ｚフォグ描画開始距離
	[SerializeField]
	public float ZfogD = 20.0f ; //Ｚフォグ描画終了距離

	[SerializeField]
	public bool InvertY ;

	[SerializeField]
	public bool UseFog ; //フォグを使うか？（比較用）

	[SerializeField]
	public float YfogS = 2.0f ; //Ｙフォグ描画開始高さ
	[SerializeField]
	public float YfogD = 10.0f ; //Ｙフォグ描画終了高さ

	[SerializeField]
	public float ED ; //Ｙフォグ描画Ｓ調整用
	[SerializeField]
	public float H = 1.0f ;

	[SerializeField]
	public bool  Yfog ; //Yフォグ使うか
	[SerializeField]
	public bool  Zfog ; //Zフォグ使うか
	
	//Effect用
	[SerializeField]
	public Color SceneAmbientColor = new Color(1,1,1,1) ;
	[SerializeField]
	public float FadeInStart ;
	[SerializeField]
	public float FadeInEnd = 10.0f ;
	[SerializeField]
	public float FadeOutStart = 20.0f ;
	[SerializeField]
	public float FadeOutEnd = 30.0f ;

	
	
	[SerializeField]
	public bool Created ;
	[SerializeField]
	private float Use ;

	public void Awake(){
		// Created is serialized, so the RenderSettings snapshot is taken only the first time, and
		// later loads keep the values edited in the inspector.
		if (!Created){
			FogCol = RenderSettings.fogColor ;
			FogCol2 = RenderSettings.fogColor ;
			ZfogS = RenderSettings.fogStartDistance ;
			ZfogD = RenderSettings.fogEndDistance ;
			Zfog = UseFog = RenderSettings.fog ;
			Created = true ;
		}
	}

	public void Update()
	{
		// Runs every frame, in the editor as well, so the effect globals follow inspector edits
		// without entering play mode.
		SetEffectParameter() ;
	}
	
	public void MyPreRender(Camera cam){
		SetFogSettings() ;
	}
	
	
	/// <summary>
	/// Hooking Camera.onPreRender rebuilds the fog globals for each camera just before it renders;
	/// the matching removal in OnDisable stops the callbacks on a disabled or destroyed component.
	/// </summary>
	public void OnEnable() {
		//フォグの再設定
		Camera.onPreRender += MyPreRender;
	}
	
	public void OnDisable() {
		//フォグの再設定
		Camera.onPreRender -= MyPreRender;
	}
	
	public void SetFogSettings(){
		// Camera.current is set only while a camera is rendering; at any other time the method
		// does nothing.
		if (!Camera.current){return ;}
		
		//フォグON/OFF
		RenderSettings.fog = UseFog ;
		
		
		//FogType2の色
		Shader.SetGlobalColor( "unity_FogColor2" ,FogCol ) ;
		//FogType3の色
		Shader.SetGlobalColor( "unity_FogColor3" ,FogCol2 ) ;
	
		//フォグ参照用
		Shader.SetGlobalMatrix("_Camera2World", Camera.current.worldToCameraMatrix.inverse ) ;
	
		//fogType2の設定値
		float ZFogEnd = ZfogD ;
		float ZFogStart = ZfogS ;
		
		// With Z fog off, both ends are pushed far away and made equal, which gives zscale 0 and
		// zoffset 1 below.
		if (Zfog == false){ //Zフォグ無効時
			ZFogEnd = ZFogStart = 10000.0f ;
		}
		
		float ze = ZFogEnd / Mathf.Sqrt (Mathf.Log(2));
		float zd = ZFogEnd / Mathf.Log(2) ;		
		// d*zscale+zoffset gives 1 at the start distance and 0 at the end distance; for start 0
		// and end 20, zscale is -0.05 and zoffset is 1. Equal ends would divide by zero, so they
		// fall back to 0 and 1.
		float zscale = ZFogEnd != ZFogStart ? -1.0f / (ZFogEnd - ZFogStart) : 0.0f;
		float zoffset = ZFogEnd != ZFogStart ? ZFogEnd / (ZFogEnd - ZFogStart) : 1.0f;
		Shader.SetGlobalVector ("unity_FogParams2", new Vector4(ze, zd, zscale, zoffset));
		
		//Y高さフォグ
		Shader.SetGlobalVector ("unity_FogParamsY", new Vector4(YfogS, YfogD, zscale, zoffset));
		
		Shader.SetGlobalVector ("camPos", Camera.current.transform.position ) ;
		

		float YDist ;
		YDist = Camera.current.transform.position.y - YfogS ;
		float Param = 0 ;
		
		// ED is the second height bound. When it lies above YfogS, the range is made positive and
		// the height test is flipped through InvertY, Use and YDist. Example: YfogS 2 and ED 0
		// give YRange 2, not inverted, and a camera at y 5 gives YDist 3.
		float YRange = YfogS - ED ;
		
		if (YRange < 0 ){
			YRange  *= -1 ;
			InvertY = true ;
		}
		else{
			InvertY = false ;
		}
	
		if (!InvertY){
			Use = 1 ;
		}
		else{
			Use = -1 ;
			YDist *= -1 ;
		}
		
		// UseSW is 1 when the camera is at or below the fog start height on the active side, and 0
		// otherwise.
		float UseSW = YDist <= 0 ? 1 : 0; 
		
		Shader.SetGlobalVector ("unity_FogParamsY", new Vector4(YfogS, YDist, UseSW, 0.05f ));
		

		// Turning off height fog moves the start height far below the scene and sets YRange to
		// 0.1, so the reciprocal below stays finite.
		if (Yfog == false){ //Y高さフォグ無効時

			Param = 0 ;
			YRange = 0.1f ;
			Shader.SetGlobalVector ("unity_FogParamsY", new Vector4(-10000000, 0, 0, 0));
		}

		float disty = ED ;
		


		bool mySW = true ;

		float scaley = 0 ;
		
		if (mySW){
			scaley = YRange - Param ;
		}
		
		float scALEy ;
		
		// The guard avoids dividing by a near-zero range. With YRange 2, scALEy is 0.5, so sh.z is
		// -0.5 and sh.w is 1, and x*sh.z+sh.w falls from 1 at x=0 to 0 at YRange.
		scALEy = Mathf.Abs(scaley) > 0.0001f ? 1.0f / scaley : 0.0f ;
		
		Vector4 sh ;
		sh.x = disty * 1.2011224f ;
		sh.y = disty * 1.442695f ;
		sh.z = mySW ? -scALEy : 0.0f ;
		sh.w = mySW ? YRange * scALEy : 0.0f ;
		
		int TestVal = 1 ;
		
		float disty2 = ZfogD ;


		bool mySW2 = true ;

		float scaley2 = 0 ;
		
		if (mySW2){
			scaley2 = ZfogD - ZfogS ;
		}
		
		float scALEy2 ;
		
		// Same pattern for Z: ZfogS 0 and ZfogD 20 give 0.05, so sh2.z is -0.05 and sh2.w is 1.
		// Unlike zscale above, this uses the raw fields, not the values forced when Z fog is off.
		scALEy2 = Mathf.Abs(scaley2) > 0.0001f ? 1.0f / scaley2 : 0.0f ;
		
		Vector4 sh2 ;
		sh2.x = TestVal * 1.2011224f ;
		sh2.y = TestVal * 1.442695f ;
		sh2.z = mySW2 ? -scALEy2 : 0.0f ;
		sh2.w = mySW2 ? disty2 * scALEy2 : 0.0f ;

		
		//エクスポーネンシャルブレンド値
		Shader.SetGlobalVector ("unity_FogParams3", new Vector4(HDRScale,0, 0 ,Use ));
		//平方根参照用
		Shader.SetGlobalVector ("unity_FogParamsDY", sh ) ;
		Shader.SetGlobalVector ("unity_FogParamsDZ" , sh2 ) ;		
	}
	
	/// <summary>
	/// Called from Update. Writing the statics first runs SceneEffectParameter's static constructor
	/// if it has not run yet, and the globals set afterwards replace its defaults.
	/// </summary>
	public void SetEffectParameter()
	{
		//シーンのエフェクトを統括的にまとめておく 
		SceneEffectParameter.FadeInStart = FadeInStart ;
		SceneEffectParameter.FadeInEnd = FadeInEnd ;
		SceneEffectParameter.FadeOutStart = FadeOutStart ;
		SceneEffectParameter.FadeOutEnd = FadeOutEnd ;
		SceneEffectParameter.SceneAmbientColor = SceneAmbientColor ;
		Shader.SetGlobalColor("_EffAmbient", SceneAmbientColor ) ;
		Vector4 gv = new Vector4( FadeInStart , FadeInEnd ,  FadeOutStart ,  FadeOutEnd   ) ;
		Shader.SetGlobalVector("_EffZFadePara",gv );
	}
}
