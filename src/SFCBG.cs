/*
 * Draws a tile background from an index texture through a palette lookup shader and tracks which
 * 8-texel cells have been broken. Start creates the materials via Reset; then UpdateTex copies the
 * index texture into a point-sampled render texture, builds a quad sized in texels, and makes
 * writable copies of the palette and raster-scroll textures. SetPalette, SetPaletteHDR and
 * SetRaster only write pixels and raise flags, and LateUpdate uploads each dirty texture once per
 * frame. DamegeBlit and ClearCellAtb mark cells in m_CellBuf, DamegeBlit also paints the damage
 * texture into the render texture, and Update repaints that texture if its contents are lost.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]

public class SFCBG : MonoBehaviour
{
	[HideInInspector]
	public Shader	m_SFCIndexShader;
	[HideInInspector]
	public Material m_SFCIndexMaterial;
	[HideInInspector]
	public Shader	m_SFCBGDrawTextureShader;
	[HideInInspector]
	public Material m_SFCDrawTextureMaterial;

	public Texture2D	m_IndexTex;
	public Texture2D	m_LUTTex;
	public Texture2D	m_DamegeTex;
	public Texture2D	m_DamgeLUTTex;

	public int m_Atb;
	public int m_AtbBank;
	public Color m_Color;

	public enum BitMode
	{
		Bit4,
		Bit8,

	}
	public BitMode m_BitMode = BitMode.Bit8;

	public int m_CellW = 64;
	public int m_CellH = 32;

	[Serializable]
	public class Cell
	{
		public enum AtbType
		{
			Space   = 0,
			Normal  = 1,
			Glass   = 2,
			Wood	= 3,
		}
		public enum LandType
		{
			Space   = 0,
			Normal  = 1,
			Metal   = 2,
			Sand	= 3,
			Water   = 4,
		}

		public int	 Atb;
		public int   Land;
		/// <summary>
		/// OfsX and OfsY give this cell's distance from the origin cell of its block, and SizeW and
		/// SizeH give the block's size in cells; ClearCellAtb uses them to clear the whole block.
		/// </summary>
		public int   OfsX;
		public int   OfsY;
		public int   SizeW;
		public int   SizeH;
		public int   Work;
		public bool  Break;

		public Cell()
		{
		}
		/// <summary>
		/// Copies only the type and placement fields; Work and Break keep their defaults in the
		/// copy.
		/// </summary>
		public Cell(Cell cell)
		{
			Atb     = cell.Atb;
			Land    = cell.Land;
			OfsX    = cell.OfsX;
			OfsY    = cell.OfsY;
			SizeW   = cell.SizeW;
			SizeH   = cell.SizeH;
		}
	};
	/// <summary>
	/// Row-major grid of m_CellW by m_CellH cells, indexed x + y * m_CellW; each cell covers 8 by 8
	/// texels, so the defaults of 64 by 32 cells span 512 by 256 texels.
	/// </summary>
	public Cell[] m_CellBuf;

	[Serializable]
	public class PalAnm 
	{
		public int m_TgtIndex;
		public int m_AnmSpd;
		public float m_Scale;
		public Color[] m_ColorTbl;
		/// <summary>
		/// Counts calls to UpdatePalAnm; each color in m_ColorTbl is held for m_AnmSpd calls before
		/// the next one is shown.
		/// </summary>
		public int m_TblPos;
		public PalAnm(int TgtIndex,int AnmSpd,Color[] Tbl,float Scale)
		{
			m_TgtIndex	= TgtIndex;
			m_AnmSpd	= AnmSpd;
			m_ColorTbl	= Tbl;
			m_Scale		= Scale;
		}
	}
	public List<PalAnm>	m_PalAnm;

	[HideInInspector]
	public RenderTexture	m_rtIndex;
	[NonSerialized]
	public Texture2D		LUTTex;

	/// <summary>
	/// Set by SetPalette and SetPaletteHDR and cleared in LateUpdate after a single Apply.
	/// </summary>
	bool m_PaletteChanged;

	[HideInInspector]
	public Vector2			m_GUICellSize;

	[NonSerialized]
	public Texture2D		RasterTex;
	/// <summary>
	/// Set by SetRaster and cleared in LateUpdate after a single Apply.
	/// </summary>
	bool	m_RasterChanged;
	public bool m_RasterScroll;

	// -------------------------------------
	void Start () 
	{
		// Reset must run first, because UpdateTex returns early while the index material is null.
		Reset();
		UpdateTex();
	}

	// -------------------------------------
	void Reset()
	{
		// Fresh materials are built on every call; the index material is not saved with the scene
		// and becomes this object's renderer material.
		m_SFCIndexMaterial	= new Material(m_SFCIndexShader);
		m_SFCIndexMaterial.hideFlags		= HideFlags.DontSave;
		m_SFCIndexMaterial.EnableKeyword("_PIXELSNAP_ON");
		GetComponent<MeshRenderer>().material   = m_SFCIndexMaterial;

		m_SFCDrawTextureMaterial	= new Material(m_SFCBGDrawTextureShader);
	}

	// -------------------------------------
	public void OnEnable () 
	{
	}

	// -------------------------------------
	public void OnDisable () 
	{
	}

	// -------------------------------------
	void OnDestroy()
	{
		if (m_rtIndex		) m_rtIndex.Release();
		if (m_SFCIndexMaterial	) DestroyImmediate(m_SFCIndexMaterial);
		if (m_SFCDrawTextureMaterial) DestroyImmediate(m_SFCDrawTextureMaterial);
	}

	// -------------------------------------
	void UpdateTex()
	{
		if(m_SFCIndexMaterial == null) return;
		if (m_IndexTex)
		{
			// Clears the active target before the old render texture is destroyed and replaced.
			RenderTexture.active	= null;
			if (m_rtIndex) DestroyImmediate(m_rtIndex);
			// Same size as the index texture, point-filtered and repeating, so stored index values
			// are sampled without blending between neighbours.
			m_rtIndex = new RenderTexture(m_IndexTex.width,m_IndexTex.height,0);
			m_rtIndex.wrapMode	= TextureWrapMode.Repeat;
			m_rtIndex.useMipMap	= false;
			m_rtIndex.filterMode	= FilterMode.Point;

			Graphics.Blit(m_IndexTex,m_rtIndex);

			m_SFCIndexMaterial.SetTexture("_MainTex"	, m_rtIndex );
			m_SFCIndexMaterial.SetTexture("_DmgLutTex"	, m_DamgeLUTTex );
			// Bit8 and Bit4 select different shader variants through the _MODE_4BIT keyword.
			if(m_BitMode == BitMode.Bit8)
			{
				m_SFCIndexMaterial.DisableKeyword("_MODE_4BIT");
			}
			else
			{
				m_SFCIndexMaterial.EnableKeyword("_MODE_4BIT");
			}

			m_SFCIndexMaterial.SetFloat("_Atb"		, m_Atb );
			m_SFCIndexMaterial.SetFloat("_AtbBank"	, m_AtbBank );

			m_SFCIndexMaterial.EnableKeyword("CUTOUT_ON");
		
			RenderTexture.active	= null;

			// _MainTexに合わせた画面サイズのMeshを作る
			Mesh	mesh	= new Mesh();
			// Quad centred on the object at one unit per texel: a 512 by 256 index texture gives
			// corners at ±256, ±128.
			Vector3[]	verts	= new Vector3[] 
			{
				new Vector3( -0.5f * m_IndexTex.width, -0.5f * m_IndexTex.height, 0 ),
				new Vector3(  0.5f * m_IndexTex.width, -0.5f * m_IndexTex.height, 0 ),
				new Vector3( -0.5f * m_IndexTex.width,  0.5f * m_IndexTex.height, 0 ),
				new Vector3(  0.5f * m_IndexTex.width,  0.5f * m_IndexTex.height, 0 )
				};
			mesh.vertices	= verts;
			Vector2[]	uv		= new Vector2[] 
			{
				new Vector2(  0, 0 ),
				new Vector2(  1, 0 ),
				new Vector2(  0, 1 ),
				new Vector2(  1, 1 )
			};
			mesh.uv			= uv;

			// 三角形の座標指定
			int[]	idx	= new int[] {
				0, 1, 2,
				2, 1, 3
			};
			mesh.triangles		= idx;
			// Destroys the previously generated mesh so that repeated calls do not pile up meshes.
			if (GetComponent<MeshFilter>().sharedMesh) DestroyImmediate(GetComponent<MeshFilter>().sharedMesh);
			GetComponent<MeshFilter>().sharedMesh			= mesh;
		}

		if(m_LUTTex)
		{
			// Works on a copy of the palette, so SetPalette changes the runtime LUTTex and never
			// the asset m_LUTTex.
			if(LUTTex) DestroyImmediate(LUTTex);
			LUTTex = new Texture2D(m_LUTTex.width,m_LUTTex.height,m_LUTTex.format,false,false);
			Color[] col = m_LUTTex.GetPixels();
			LUTTex.SetPixels(0,0,m_LUTTex.width,m_LUTTex.height,col);
			LUTTex.Apply(false);
			m_SFCIndexMaterial.SetTexture("_LutTex"	, LUTTex );
		}
		if (m_RasterScroll) 
		{
			m_SFCIndexMaterial.EnableKeyword("_RASTERSCROLL_ON");
			if (RasterTex) DestroyImmediate(RasterTex);
			// One texel per index-texture row, created linear so the byte values reach the shader
			// without sRGB conversion; this path needs m_IndexTex to be set, and every row starts
			// at offset 0,0.
			RasterTex = new Texture2D(1,m_IndexTex.height,TextureFormat.RGB24,false,true); //Linear
			RasterTex.filterMode = FilterMode.Point;
			RasterTex.Apply(false);
			for (int i = 0;i < m_IndexTex.height;i++) 
			{
				SetRaster(i,0,0);
			}
			m_SFCIndexMaterial.SetTexture("_RasterTex"	, RasterTex );
		}
	}

	// -------------------------------------
	void OnValidate () 
	{
	}

	// -------------------------------------
	void Update () 
	{
		// IsCreated turns false when the render texture's contents are lost; the index texture is
		// copied back, and the damage of every broken cell is redrawn 8 by 8 texels at a time.
		if(!m_rtIndex.IsCreated())
		{
			Graphics.Blit(m_IndexTex,m_rtIndex);
			for (int j = 0;j < m_CellH;j++) 
			{
				for (int i = 0;i < m_CellW;i++) 
				{
					Cell cell = GetCellAtb(i,j);
					if(cell.Break)
					{
						DamegeBlit(i*8,j*8,8,8);
					}
				}
			}
		}
	}

	// -------------------------------------
	void	LateUpdate()
	{
		// Apply uploads all of the frame's SetPixel writes at once instead of once per call.
		if(m_PaletteChanged) LUTTex.Apply(false);
		if(m_RasterChanged) RasterTex.Apply(false);
		m_PaletteChanged = false;
		m_RasterChanged = false;
	}

	// -------------------------------------
	public void SetPalette(int Index,Color Col)
	{
		LUTTex.SetPixel(Index,0,Col);
		m_PaletteChanged = true;
	}

	// -------------------------------------
	public void SetPaletteHDR(int Index,Color Col,float Scale)
	{
		// Alpha carries the reciprocal of Scale, so a Scale of 2 stores 0.5.
		Col.a = 1f/Scale;
		LUTTex.SetPixel(Index,0,Col);
		m_PaletteChanged = true;
	}

	// -------------------------------------
	public void SetRaster(int Index,float x,float y)
	{
		// Does nothing unless raster scroll was enabled, since RasterTex is created only in that
		// case.
		if (!m_RasterScroll) return;
		// X is biased by 4096 and split into a low byte (red) and a high byte (green), and Y is
		// biased by 128 into blue. For example, x = -3 gives 4093, so red is 253 and green 15, and
		// y = -1 gives blue 127; values outside the biased ranges wrap in the byte casts.
		int xi = (4096 + Mathf.RoundToInt(x));
		byte xh = (byte)((xi >> 8));
		byte xl = (byte)((xi >> 0));
		byte yl = (byte)((128 + Mathf.RoundToInt(y)));
		// Rows are flipped so that Index 0 addresses the top row of the texture.
		RasterTex.SetPixel(0,RasterTex.height-1-Index,
			new Color32(xl,xh,yl,255)
			);
		m_RasterChanged = true;
	}

	// -------------------------------------
	public void DamegeBlit(int TexX,int TexY,int W,int H)
	{
		// Converts the texel rectangle to cells of 8, so TexX 16 with W 16 covers cells 2 and 3.
		// Coordinates are expected to be multiples of 8 and inside the grid, and cells are marked
		// even when no damage texture is set.
		int SX = TexX/8;
		int EX = SX + W/8;
		int SY = TexY/8;
		int EY = SY + H/8;
		for (int j=SY;j<EY;j++) 
		{
			for (int i=SX;i<EX;i++) 
			{
				m_CellBuf[i+j*m_CellW].Atb	= 0;
				m_CellBuf[i+j*m_CellW].Break	= true;
			}
		}
		if (m_DamegeTex == null) return;
		RenderTexture.active	= m_rtIndex;
		GL.PushMatrix();
		// The pixel matrix puts y = 0 at the top to match cell rows, while the source rect
		// measures v from the bottom: TexY 0 with H 8 on a 256-high texture reads v from 0.96875
		// with height 0.03125.
		GL.LoadPixelMatrix(0, m_rtIndex.width, m_rtIndex.height, 0);
		Graphics.DrawTexture(new Rect(TexX,TexY,W,H),m_DamegeTex,new Rect((float)TexX/m_rtIndex.width,1.0f - (float)(TexY+H)/m_rtIndex.height,(float)W/m_rtIndex.width,(float)H/m_rtIndex.height),0,0,0,0,m_SFCDrawTextureMaterial);
		GL.PopMatrix();

		RenderTexture.active	= null;

	}

	// -------------------------------------
	public Cell GetCellAtb(int CellX,int CellY)
	{
		// Returns null outside the grid, so callers must check the result before dereferencing it.
		if (CellX <0 ) return null;
		if (CellY <0 ) return null;
		if (CellX >=m_CellW) return null;
		if (CellY >=m_CellH) return null;
		return m_CellBuf[CellX+CellY*m_CellW];
	}

	// -------------------------------------
	public void ClearCellAtb(int CellX,int CellY)
	{
		// The cell must lie inside the grid, and its copy gives the block origin: a cell at (5,3)
		// with OfsX 1, OfsY 0, SizeW 2 and SizeH 1 clears (4,3) and (5,3).
		Cell cell = new Cell(GetCellAtb(CellX,CellY));
		int BaseX = CellX - cell.OfsX;
		int BaseY = CellY - cell.OfsY;
		for (int j=0;j<cell.SizeH;j++) 
		{
			for (int i=0;i<cell.SizeW;i++) 
			{
				m_CellBuf[BaseX+i+(BaseY+j)*m_CellW].Atb	= 0;
				m_CellBuf[BaseX+i+(BaseY+j)*m_CellW].Break	= true;
			}
		}
	}

	// -------------------------------------
	public void AddPalAnm(int TgtIndex,int AnmSpd,Color[] Tbl,float Scale)
	{
		m_PalAnm.Add(new PalAnm(TgtIndex,AnmSpd,Tbl,Scale));
	}
	/// <summary>
	/// Colors are read from the asset palette m_LUTTex at call time, so later SetPalette writes to
	/// LUTTex do not change this table.
	/// </summary>
	public void AddPalAnmLUT(int TgtIndex,int AnmSpd,int[] Tbl,float Scale)
	{
		Color[] Tbl2 = new Color[Tbl.Length];
		for (int i=0;i<Tbl.Length;i++) 
		{
			Tbl2[i] = m_LUTTex.GetPixel(Tbl[i],0);
		}
		m_PalAnm.Add(new PalAnm(TgtIndex,AnmSpd,Tbl2,Scale));
	}

	// -------------------------------------
	public void UpdatePalAnm()
	{
		// Advances each animation by one step per call and writes the current color through
		// SetPaletteHDR; AnmSpd must be at least 1. With AnmSpd 4 and three colors, positions 0-3
		// show color 0, 4-7 color 1 and 8-11 color 2, then position 12 wraps back to 0.
		for (int i=0;i<m_PalAnm.Count;i++) 
		{
			PalAnm pal = m_PalAnm[i];
			Color Col = pal.m_ColorTbl[pal.m_TblPos/pal.m_AnmSpd];
			SetPaletteHDR(pal.m_TgtIndex,Col,pal.m_Scale);
			pal.m_TblPos++;
			if(pal.m_TblPos >= pal.m_AnmSpd * pal.m_ColorTbl.Length) pal.m_TblPos = 0;
		}
	}

}
