/*
 * Background layer run as an enemy object: each step it sets a parallax X from the global scroll,
 * advances the palette animation of its SFCBG tile map and may write per-scanline offsets. _Init
 * registers the layer in the stage root's damage map and OnDestroy removes it. ChkHit and
 * BreakCell map a world point to an 8-pixel cell of that map; BreakCell also clears and blits the
 * cell's block, scores by block size and spawns sound and debris by material.
 */
using UnityEngine;

public class wgObjBG : wgObjEnemy , System.IComparable {
	public enum RasterScrollMode : int {
		nop,
		ST2_2B,				// ２週目２面
		ST5_B,				// ５面ボス面
	};

	public RasterScrollMode m_RasterScrollMode = RasterScrollMode.nop;
	public bool m_ScrollFree = false;

	[HideInInspector]
	public SFCBG m_SFCBG =null;

	/// <summary>
	/// ST5_B accumulators: indices 0 to 5 each advance at their own speed and wrap once past 512.
	/// </summary>
	float[] m_ScrollArray =new float[10];

	/// <summary>
	/// Local X becomes Floor(-scroll.x + 0.5) * (1 - m_ScrollScale), so 1 keeps it at 0. Example:
	/// scroll.x -100.3 with scale 0.5 gives Floor(100.8) * 0.5 = 50.
	/// </summary>
	public float m_ScrollScale =1.0f;
	int m_FrameCount=0;

	//############################################################################
	//		比較.
	//############################################################################
	public int CompareTo (object obj) {
		// Orders layers by world z, smaller first; the argument is cast to wgObjBG.
		if( this.transform.position.z == ((wgObjBG)obj).transform.position.z ) {
			return 0;
		}
		if( this.transform.position.z > ((wgObjBG)obj).transform.position.z ) {
			return (1);
		}
		return (-1);
	}

	//############################################################################
	//		破棄.
	//############################################################################
	public virtual void OnDestroy() {
		StageRoot._StageRoot.RemoveDamageMap(this);
	}

	//############################################################################
	//		初期化.
	//############################################################################
	public override void _Init () {
		base._Init();

		m_SFCBG =GetComponent<SFCBG>();
		StageRoot._StageRoot.AddDamageMap(this);
	}

	//############################################################################
	//		動作.
	//############################################################################
	public override void _Step() {
		AnmSetChk(0);
		m_FrameCount++;	// フレーム.
		if( !m_ScrollFree ) {
			this.transform.SetLocalPosX( Mathf.Floor(-GameMain._GameMain.m_ScrollPos.x + 0.5f) * (1f-m_ScrollScale) );
		}

		if( m_SFCBG ) {
			m_SFCBG.UpdatePalAnm();
		}

		RasterScrool();
	}

	//############################################################################
	//		当たりの取得.
	//############################################################################
	public virtual bool ChkHit( Vector3 WorldPos ) {
		if( !m_SFCBG ) {
			return false;
		}

		Vector3 local =this.transform.InverseTransformPoint( WorldPos );
		// Moves the origin from the map center, with y up, to the top-left corner, with rows
		// counting down; dividing by 8 gives the cell. Example: width 256 and local.x -100 give
		// RoundToInt(28) / 8 = column 3.
		int cx =Mathf.RoundToInt(local.x+m_SFCBG.m_rtIndex.width/2)/8;
		int cy =Mathf.RoundToInt(-local.y+m_SFCBG.m_rtIndex.height/2)/8;
		SFCBG.Cell cell =m_SFCBG.GetCellAtb( cx, cy );
		if( cell == null ) {
			return false;
		}
		if( cell.Land != 0 ) {
			return true;
		}
		if( cell.Atb == 0 ) {
			return false;
		}

		return true;
	}

	//############################################################################
	//		破壊.
	//############################################################################
	public virtual int BreakCell( Vector3 WorldPos, wgObjPlayer Player, bool Effect=true, bool LGun=false ) {
		// Bit 1 of the result means the cell has Land, bit 2 that its Atb is set and not Space;
		// without a map or a cell the result is 0.
		int ret =0;

		if( !m_SFCBG ) {
			return ret;
		}

		Vector3 local =this.transform.InverseTransformPoint( WorldPos );
		int cx =Mathf.RoundToInt(local.x+m_SFCBG.m_rtIndex.width*0.5f)/8;
		int cy =Mathf.RoundToInt(-local.y+m_SFCBG.m_rtIndex.height*0.5f)/8;
		SFCBG.Cell cell =m_SFCBG.GetCellAtb( cx, cy );
		if( cell == null ) {
			return ret;
		}
		if( cell.Land != 0 ) {
			ret |= 1;
		}
		// Atb 0 cells are not broken; at most a sound plays, only when Effect is set and
		// GetRandom(8) returns 0.
		if( cell.Atb == 0 ) {
			if( GameMain.GetRandom(8)==0 ) {
				if( Effect ) {
					SoundManager.StartSound( LGun?32852:32798 );
				}
			}
			return ret;
		}
		SFCBG.Cell.AtbType atb =(SFCBG.Cell.AtbType)cell.Atb;
		if( atb != SFCBG.Cell.AtbType.Space ) {
			ret |= 2;
		}

		m_SFCBG.ClearCellAtb( cx, cy );

		// 複数マスにまたがるサイズを考慮.
		cx-=cell.OfsX;
		cy-=cell.OfsY;

		// OfsX and OfsY step back to the block's top-left cell so the blit covers the whole block.
		// Example: hit (5,3) with OfsX 1, OfsY 0 and size 2 by 1 blits 16 by 8 pixels at (32,24).
		m_SFCBG.DamegeBlit( cx*8, cy*8, cell.SizeW*8, cell.SizeH*8 );
		if( !Effect ) {
			return ret;
		}

		// Area picks the tier: a 3 by 3 block has 9 cells, so 50 points and score 1. A null Player
		// gets no points, but the effects below still run.
		int grid =(cell.SizeW)*(cell.SizeH);
		int score =0;
		if( grid < 4 ) {			// 面積が 4 マス未満なら.
			if( Player ) {
				Player.AddScore( 10 );
			}
		} else if( grid < 10 ) {	// 面積が 10 マス未満なら.
			score =1;
			if( Player ) {
				Player.AddScore( 50 );
			}
		} else {					// 面積が 10 マス以上なら.
			score =2;
			if( Player ) {
				Player.AddScore( 100 );
			}
		}

		// 破片生成.
		float rateX =(float)(cx*8 + (cell.SizeW) * 4);
		// Block center put back in map-centered, y-up coordinates plus the layer's world position:
		// cx 4, SizeW 2 and width 256 give 40 - 128 = -88.
		rateX-=m_SFCBG.m_rtIndex.width*0.5f;
		Vector3 genpos=new Vector3(rateX+this.transform.position.x, -(cy*8 + (cell.SizeH) * 4 - m_SFCBG.m_rtIndex.height*0.5f)+this.transform.position.y, 0 );
		// One piece per four cells, at least one: 2 by 2 gives 1, 4 by 4 gives 4.
		int num =Mathf.Max(1,(cell.SizeW)*(cell.SizeH)/4);

		// Normal and Wood differ only in debris animation (2 or 6); tiers 1 and 2 add num/3 pieces
		// of 14, none when num is below 3, and tier 2 one still piece of 17. Glass adds animation
		// 11 for tiers 1 and 2.
		switch( (SFCBG.Cell.AtbType)cell.Atb ) {
		case SFCBG.Cell.AtbType.Space :					// 空気.
			break;

		case SFCBG.Cell.AtbType.Normal :				// 土.
			if( LGun ) {
				SoundManager.StartSound( 32852 );
			} else if( score==0 ) {
				SoundManager.StartSound( (GameMain.GetRandom(2)==0)?32798:32792 );
			} else {
				SoundManager.StartSound( 32792 );
			}
			GenEffectNum( num, 2, genpos, local, cell.SizeW, cell.SizeH );
			if( score>0 ) {
				GenEffectNum( num/3, 14, genpos, local, cell.SizeW, cell.SizeH );
			}
			if( score==2 ) {
				GenEffect( 17, genpos, Vector3.zero, 0 );
			}
			break;
		case SFCBG.Cell.AtbType.Wood :					// 木.
			if( LGun ) {
				SoundManager.StartSound( 32852 );
			} else if( score==0 ) {
				SoundManager.StartSound( (GameMain.GetRandom(2)==0)?32798:32792 );
			} else {
				SoundManager.StartSound( 32792 );
			}
			GenEffectNum( num, 6, genpos, local, cell.SizeW, cell.SizeH );
			if( score>0 ) {
				GenEffectNum( num/3, 14, genpos, local, cell.SizeW, cell.SizeH );
			}
			if( score==2 ) {
				GenEffect( 17, genpos, Vector3.zero, 0 );
			}
			break;
		case SFCBG.Cell.AtbType.Glass :					// ガラス.
			SoundManager.StartSound( 32794 );
			if( score==0 ) {
				GenEffectNum( num, 10, genpos, local, cell.SizeW, cell.SizeH );
				GenEffectNum( num, 12, genpos, local, cell.SizeW, cell.SizeH );
			} else {
				GenEffectNum( num, 10, genpos, local, cell.SizeW, cell.SizeH );
				GenEffectNum( num, 11, genpos, local, cell.SizeW, cell.SizeH );
				GenEffectNum( num, 12, genpos, local, cell.SizeW, cell.SizeH );
			}
			break;
		}
		return ret;
	}

	//############################################################################
	//		エフェクト生成.
	//############################################################################
	void GenEffectNum ( int Num, int Anm, Vector3 Pos, Vector3 LocalPos, int CellW, int CellH ) {
		for(int i=m_Step0 ; i<Num ; ++i ) {
			GenEffect(Anm,Pos,LocalPos,CellW,CellH);
		}
	}
	void GenEffect ( int Anm, Vector3 Pos, Vector3 Spd, float Gravity ) {
		GameObject genobj =ObjGen( "ObjEffBGB", Pos, 0 );
		wgObjEffBGB eff =genobj.GetComponent<wgObjEffBGB>();
		eff.SetPram( 0, Anm, Spd, Gravity );
	}
	void GenEffect ( int Anm, Vector3 Pos, Vector3 LocalPos, int CellW, int CellH ) {
		float ofsx =GameMain.GetRandomFPM( (CellW)*6 );
		float ofsz =GameMain.GetRandomFPM( (CellH)*6 );
		Pos.x+=ofsx;
		Pos.y+=ofsz;

		GameObject genobj =ObjGen( "ObjEffBGB", Pos, 0 );
		wgObjEffBGB eff =genobj.GetComponent<wgObjEffBGB>();
		// Direction: away from the block center, 0.5 downward and against the hit point's local
		// position (x/512, y/256); it is then normalized and scaled by GetRandomF(3f) + 1.
		Vector3 ofs =new Vector3( ofsx, ofsz, 0);
		ofs =Vector3.Normalize( ofs );
		ofs.y -= 0.5f;
		ofs.x -= LocalPos.x/(16*8*4);
		ofs.y -= LocalPos.y/(8*8*4);
		ofs =Vector3.Normalize( ofs )*(GameMain.GetRandomF(3f)+1f);
		eff.SetPram( 0, Anm, ofs, -0.1f );
		eff.DFlagHRev =GameMain.GetRandom(2)==0;
		eff.DFlagVRev =GameMain.GetRandom(2)==0;
	}

	//############################################################################
	//		ラスタースクロール.
	//############################################################################
	void RasterScrool() {
		switch( m_RasterScrollMode ) {
		case RasterScrollMode.ST2_2B: {
			// ２週目２面.
			float bg =Mathf.Floor(-GameMain._GameMain.m_ScrollPos.x + 0.5f) * (1f-m_ScrollScale) *1.0f;
			float fg =Mathf.Floor(-GameMain._GameMain.m_ScrollPos.x + 0.5f) * (1f-m_ScrollScale) *0.5f;
			for( int i=     0 ; i< 164 ; ++i ) {
				m_SFCBG.SetRaster( i, fg, 0 );
			}
			for( int i= 164 ; i< 170 ; ++i ) {
				float tmr =((GameMain.SystemTimer/16f)+i)*(1f/8);
				tmr=tmr-(int)tmr;
				int v =(int)(Mathf.Sin( tmr*2f*Mathf.PI )*1.5f+fg);
				m_SFCBG.SetRaster( i, v, 0 );
			}
			for( int i= 170 ; i<DShibire ; ++i ) {
				float tmr =((GameMain.SystemTimer/8f)+i)*(1f/16);
				tmr=tmr-(int)tmr;
				int v =(int)(Mathf.Sin( tmr*2f*Mathf.PI )*1.5f+bg);
				m_SFCBG.SetRaster( i, v, 0 );
			}
		}	break;
		case RasterScrollMode.ST5_B: {
			// The six values advance 0.5, 3, 4, 5, 6 and 7 per step; rows 0-151, 152-159, 160-167,
			// 168-173, 174-183 and 184 up to DShibire take them in that order.
			m_ScrollArray[0]+= 0.5f;
			if( m_ScrollArray[0] > 512 ) {
				m_ScrollArray[0]-=512;
			}
			m_ScrollArray[1]+= 3;
			if( m_ScrollArray[1] > 512 ) {
				m_ScrollArray[1]-=512;
			}
			m_ScrollArray[2]+= 4;
			if( m_ScrollArray[2] > 512 ) {
				m_ScrollArray[2]-=512;
			}
			m_ScrollArray[3]+= 5;
			if( m_ScrollArray[3] > 512 ) {
				m_ScrollArray[3]-=512;
			}
			m_ScrollArray[4]+= 6;
			if( m_ScrollArray[4] > 512 ) {
				m_ScrollArray[4]-=512;
			}
			m_ScrollArray[5]+= 7;
			if( m_ScrollArray[5] > 512 ) {
				m_ScrollArray[5]-=512;
			}

			for( int i= 0 ; i<152 ; ++i ) {
				m_SFCBG.SetRaster( i, m_ScrollArray[0], 0 );
			}
			for( int i= 152 ; i<160 ; ++i ) {
				m_SFCBG.SetRaster( i, m_ScrollArray[1], 0 );
			}
			for( int i= 160 ; i<168 ; ++i ) {
				m_SFCBG.SetRaster( i, m_ScrollArray[2], 0 );
			}
			for( int i= 168 ; i<174 ; ++i ) {
				m_SFCBG.SetRaster( i, m_ScrollArray[3], 0 );
			}
			for( int i= 174 ; i<184 ; ++i ) {
				m_SFCBG.SetRaster( i, m_ScrollArray[4], 0 );
			}
			for( int i= 184 ; i<DShibire ; ++i ) {
				m_SFCBG.SetRaster( i, m_ScrollArray[5], 0 );
			}
			}	break;
		default:
			break;
		}
	}

}	// wgObjBG.
