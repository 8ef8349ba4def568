/*
 * Holds sprite definitions made of rectangular cells, each a quad that AddCell appends to shared
 * vertex, mirrored-vertex, UV and index arrays. SFCGSpriteArray stores one SFCGSprite per format
 * and looks up cells by format and priority.
 */
using UnityEngine;
using System;

[Serializable]
public class SFCGSpriteArray : ScriptableObject
{
	public SFCGSprite[] mSprites;
	// スプライトフォーマット　優先度から実際に配列してあるところのインデックスを返す
	public int GetIndexFormPri(int Format,int Pri)
	{
		// Returns -1 when the format is out of range or no cell has that priority; otherwise the
		// first match wins.
		if(Format >= mSprites.Length) return -1;
		SFCGSprite sp = mSprites[Format];
		for (int i = 0; i < sp.CellNum; i++) 
		{
			if(sp.Cell[i].Pri == Pri) return i;
		}
		return -1;
	}
	public SFCGSprite.CELL GetCell(int Format,int Index)
	{
		SFCGSprite sp = mSprites[Format];
		return sp.Cell[Index];
	}
}

[Serializable]
public class SFCGSprite 
{
	[Serializable]
	public class CELL
	{
		public	int		Pri;
		public	Vector3	CenterPos;
		public CELL(){}
	}
	public int 		CellNum;
	public CELL[]	Cell;

	public Vector3[] Vtx;
	public Vector3[] VtxHRev;
	public Vector2[] UV;
	public int[]	 Idx;

	// コンポーネントを動的に拡張して設定
	public void AddCell(int X,int Y,int W,int H,int Vx,float Vy,float Vw,float Vh,float Iw,float Ih,int Bank,int Atb,int Flag) 
	{

		// Every array grows by one cell, so building n cells copies the arrays n times.
		Array.Resize(ref Vtx	,(CellNum+1)*4);
		Array.Resize(ref VtxHRev	,(CellNum+1)*4);
		Array.Resize(ref UV	,(CellNum+1)*4);
		Array.Resize(ref Idx	,(CellNum+1)*6);
		Array.Resize(ref Cell	,(CellNum+1));
		Cell[CellNum]	= new CELL();
		// Priority comes from the bits of Flag above the lowest four, and Y is negated so that
		// sprite rows grow downward.
		Cell[CellNum].Pri		= (Flag>>4);
		Cell[CellNum].CenterPos = new Vector3(X+W*0.5f,-Y-H*0.5f);

		Vtx[CellNum*4+0]	= new Vector3(X	 ,-Y  ,0);
		Vtx[CellNum*4+1]	= new Vector3(X+W,-Y  ,0);
		Vtx[CellNum*4+2]	= new Vector3(X	 ,-Y-H,0);
		Vtx[CellNum*4+3]	= new Vector3(X+W,-Y-H,0);

		// The same quad mirrored about x = 0, for horizontal flipping.
		VtxHRev[CellNum*4+0]	= new Vector3(-X	,-Y  ,0);
		VtxHRev[CellNum*4+1]	= new Vector3(-(X+W),-Y  ,0);
		VtxHRev[CellNum*4+2]	= new Vector3(-X	,-Y-H,0);
		VtxHRev[CellNum*4+3]	= new Vector3(-(X+W),-Y-H,0);

		float u,U;
		float v,V;
		// Flag bit 0x100 swaps the u edges and bit 0x200 swaps the v edges, flipping the image
		// inside the quad.
		if((Flag&0x100) == 0)
		{
			u = (float)(Vx		)/Iw;
			U = (float)(Vx+Vw	)/Iw;
		}
		else
		{
			U = (float)(Vx		)/Iw;
			u = (float)(Vx+Vw	)/Iw;
		}

		if((Flag&0x200) == 0)
		{
			v = 1f-(float)(Vy		)/Ih;
			V = 1f-(float)(Vy+Vh	)/Ih;
		}
		else
		{
			V = 1f-(float)(Vy		)/Ih;
			v = 1f-(float)(Vy+Vh	)/Ih;
		}
		// Atb
		u		+= (Atb&0xf)<<4;
		// Atb is carried in the whole-number part of the UVs: its low nibble adds 16 per step to
		// u, and its high nibble adds (Atb & 0xf0) to v, so Atb 0x23 adds 48 to u and 32 to v.
		U		+= (Atb&0xf)<<4;
		V		+= (Atb&0xf0);
		v		+= (Atb&0xf0);

		UV[CellNum*4+0]	= new Vector2(u,v);
		UV[CellNum*4+1]	= new Vector2(U,v);
		UV[CellNum*4+2]	= new Vector2(u,V);
		UV[CellNum*4+3]	= new Vector2(U,V);

		// 三角形の座標指定
		Idx[CellNum*6+0] = (CellNum*4)+0;
		// Triangles (0,1,2) and (2,1,3) cover the quad.
		Idx[CellNum*6+1] = (CellNum*4)+1;
		Idx[CellNum*6+2] = (CellNum*4)+2;
		Idx[CellNum*6+3] = (CellNum*4)+2;
		Idx[CellNum*6+4] = (CellNum*4)+1;
		Idx[CellNum*6+5] = (CellNum*4)+3;

		CellNum++;
	}
}
