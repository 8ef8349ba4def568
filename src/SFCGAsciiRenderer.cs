/*
 * Builds a text mesh with one quad per character, taking each glyph from a 16 by 16 grid in the
 * material's texture. LateUpdate compares every public layout setting with its cached copy and
 * rebuilds the mesh only when one differs, replacing and destroying the previous mesh. Separately,
 * it pushes _Atb and _AtbBank to the material when they change. OnEnable resets the caches and
 * runs LateUpdate at once, and OnDisable swaps in an empty mesh so nothing is drawn.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]

public class SFCGAsciiRenderer : MonoBehaviour 
{
	public string	m_Text;
	string			m_TextOld;
	public float	m_TextW = 8;
	float			m_TextWOld;
	public float	m_TextH = 16;
	float			m_TextHOld;
	public enum AlignmentX
	{
		Left,
		Center,
		Right,
	}
	public AlignmentX	m_AlignmentX;
	AlignmentX		m_AlignmentXOld;
	public enum AlignmentY
	{
		Bottom,
		Center,
		Top,
	}
	public AlignmentY	m_AlignmentY;
	AlignmentY		m_AlignmentYOld;
	public Vector2	m_Ofs;
	Vector2			m_OfsOld;
	public Vector2	m_UVOfs;
	Vector2			m_UVOfsOld;
	public Vector2	m_UVScale = new Vector2(1,1);
	Vector2			m_UVScaleOld;

	int m_OldAtb = -1;
	int m_OldAtbBank = -1;

	public int m_Atb;
	public int m_AtbBank;

	[NonSerialized]
	public	Renderer	m_Renderer;
	
	public void OnEnable() 
	{
		m_Renderer = GetComponent<Renderer>();
		// Forces a rebuild on enable unless the text itself is empty; Atb values of 0 are treated
		// as already applied.
		m_TextOld = String.Empty;
		m_OldAtb = 0;
		m_OldAtbBank = 0;
		LateUpdate();
	}

	void Awake () 
	{
	}

	void Start () 
	{
	}
	
	void OnDestroy() 
	{
		DestroyImmediate(GetComponent<MeshFilter>().sharedMesh);
		// Destroys the generated mesh and the renderer's material.
		DestroyImmediate(GetComponent<MeshRenderer>().material);
	}

	void OnDisable() 
	{
		Mesh	mesh	= new Mesh();
		if (GetComponent<MeshFilter>().sharedMesh) DestroyImmediate(GetComponent<MeshFilter>().sharedMesh);
		GetComponent<MeshFilter>().sharedMesh = mesh;
	}

	public void	LateUpdate() 
	{

		if(m_Text != m_TextOld 
		|| m_TextW != m_TextWOld 
		|| m_TextH != m_TextHOld 
		|| m_AlignmentX != m_AlignmentXOld 
		|| m_AlignmentY != m_AlignmentYOld
		|| m_OfsOld != m_Ofs
		|| m_UVOfs != m_UVOfsOld
		|| m_UVScale != m_UVScaleOld
		) 
		{
			m_TextOld = m_Text;
			m_TextWOld = m_TextW;
			m_TextHOld = m_TextH;
			m_AlignmentXOld = m_AlignmentX;
			m_AlignmentYOld = m_AlignmentY;
			m_OfsOld = m_Ofs;
			m_UVOfsOld = m_UVOfs;
			m_UVScaleOld = m_UVScale;

			int len = m_Text.Length;

			// Left keeps x at the offset, while Center shifts by half the line width and Right by
			// the full width: five characters of width 8, centred, start at -20.
			float BaseX = 0;
			if (m_AlignmentX == AlignmentX.Center) 
			{
				BaseX = -(len*m_TextW)*0.5f;
			}
			if (m_AlignmentX == AlignmentX.Right) 
			{
				BaseX = -(len*m_TextW);
			}
			BaseX += m_Ofs.x;

			// Bottom alignment puts the lower edge of the quads at y = 0.
			float BaseY = 0;
			if (m_AlignmentY == AlignmentY.Center) 
			{
				BaseY = -m_TextH*0.5f;
			}
			if (m_AlignmentY == AlignmentY.Top) 
			{
				BaseY = -m_TextH;
			}
			BaseY += m_Ofs.y;

			Vector3[] verts	= new Vector3[len*4];
			Vector2[] uv	= new Vector2[len*4];
			int[] idx	= new int[len*6];

			int i;
			for (i=0;i<len;i++) 
			{
				// Quad corners are 0 top-left, 1 top-right, 2 bottom-left and 3 bottom-right.
				verts[i*4+0]	= new Vector3( m_TextW * i    +BaseX, m_TextH+BaseY, 0 );
				verts[i*4+1]	= new Vector3( m_TextW *(i+1) +BaseX, m_TextH+BaseY, 0 );
				verts[i*4+2]	= new Vector3( m_TextW * i    +BaseX, 0     +BaseY, 0 );
				verts[i*4+3]	= new Vector3( m_TextW *(i+1) +BaseX, 0     +BaseY, 0 );

				int MoziCode = (int)m_Text[i];

				// The low nibble of the char code picks the column and the next nibble the row
				// from the top, and higher bits are ignored. 'A' (65, 0x41) gives u 0.0625 and v
				// 0.75, and the glyph spans one sixteenth (0.0625) to the right and downward.
				float u = (float)((MoziCode>>0)&0xf)/ 16;
				float v = 1f-(float)((MoziCode>>4)&0xf)/ 16;
				
				// The UV offset is added before the scale multiplies.
				uv[i*4+0] = new Vector2((u+m_UVOfs.x) * m_UVScale.x, (v+m_UVOfs.y) * m_UVScale.y);
				uv[i*4+1] = new Vector2((u+0.0625f+m_UVOfs.x) * m_UVScale.x, (v+m_UVOfs.y) * m_UVScale.y);
				uv[i*4+2] = new Vector2((u+m_UVOfs.x) * m_UVScale.x, (v-0.0625f+m_UVOfs.y) * m_UVScale.y);
				uv[i*4+3] = new Vector2((u+0.0625f+m_UVOfs.x) * m_UVScale.x, (v-0.0625f+m_UVOfs.y) * m_UVScale.y);

				// 三角形の座標指定
				idx[i*6+0] = (i*4)+0;
				// Triangles (0,1,2) and (1,2,3) cover the quad.
				idx[i*6+1] = (i*4)+1;
				idx[i*6+2] = (i*4)+2;
				idx[i*6+3] = (i*4)+1;
				idx[i*6+4] = (i*4)+2;
				idx[i*6+5] = (i*4)+3;
			}

			Mesh mesh = new Mesh();
			mesh.vertices  = verts;
			mesh.uv = uv;
			mesh.triangles = idx;
			if (GetComponent<MeshFilter>().sharedMesh) DestroyImmediate(GetComponent<MeshFilter>().sharedMesh);
			GetComponent<MeshFilter>().sharedMesh = mesh;
		}

		if(m_Renderer != null)
		{
			// Updates the material only when either value has changed.
			if(m_OldAtb != m_Atb || m_OldAtbBank != m_AtbBank)
			{
				m_OldAtb = m_Atb;
				m_Renderer.material.SetInt("_Atb", m_Atb );
				m_OldAtbBank = m_AtbBank;
				m_Renderer.material.SetInt("_AtbBank", m_AtbBank );
			}
		}
	}
}
