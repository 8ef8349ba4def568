/*
 * On each enable, builds a 16×16×16 grayscale noise 3D texture and sets it as the global shader
 * texture _MaskTex. OnDestroy frees the texture.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class nnStanderdMap3DTexController : MonoBehaviour
{
	public	Texture2D	MaskTex;
	[HideInInspector]
	public	Texture3D	tex3D;

	public nnStanderdMap3DTexController()
	{
	}

	//プロパティセット
	public void PrefSet()
	{
		Shader.SetGlobalTexture("_MaskTex" , tex3D );
	}
	
	//3Dテクスチャを作る関数
	private	void Create3DTexture()
	{
		//次元数
		int texSize = 16;
		
		//前にあったやつを破棄
		if (tex3D)
			DestroyImmediate(tex3D);
		tex3D = null;
		
		// A fixed seed makes the noise pattern identical every time the texture is rebuilt.
		System.Random rand = new System.Random(0);
		//データの生成
		tex3D = new Texture3D(texSize, texSize, texSize, TextureFormat.ARGB32, true);
		Color[] cols = new Color[ texSize * texSize * texSize ];
		
		for (int x = 0; x < texSize; x++)
		{
			for (int y = 0; y < texSize; y++)
			{
				for (int z = 0; z < texSize; z++)
				{
					// Next(255) yields 0 to 254, so no value reaches exactly 1.
					float col = (rand.Next(255)) / 255.0f;
					// x varies fastest, then y, then z; for example, (1,2,3) maps to 1 + 32 + 768
					// = 801.
					cols[x + y * texSize + z * texSize * texSize] = new Color(col, col, col, 1);
					
				}
			}
		}
		tex3D.SetPixels(cols);
		tex3D.Apply();
		// DontSave keeps the texture out of saved scenes, so it has to be destroyed explicitly
		// here and in OnDestroy.
		tex3D.hideFlags = HideFlags.DontSave;
	}
	
	public void OnEnable()
	{
		Create3DTexture();

		PrefSet();

	}

	void OnDestroy()
	{
		if (tex3D)
			DestroyImmediate(tex3D);
		tex3D = null;
	}
	public void Update()
	{

	}
}
