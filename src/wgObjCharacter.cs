/*
 * Shared base for game characters on top of the effect object: an attribute bit set, HP, a target
 * position and body, attack and defense rectangles, plus helpers for facing, map and screen edge
 * tests and defense-rectangle overlap. _Init records the start world and local positions, which
 * Muki2Start reads and which wgObjEffNew and wgObjEffOld take as ground height when given a
 * character parent. AnmSet clears the animation-related bits before each new animation.
 */
using UnityEngine;

//##############################################################################
//		キャラクター.
//##############################################################################
public class wgObjCharacter : wgObjEffect {
	/// <summary>
	/// Holds AtbBit flags OR-ed together; ChkAtb, SetAtb and ResetAtb read and change it. Starts at
	/// Init, with no bits set.
	/// </summary>
	[System.NonSerialized] public int m_Atb=(int)AtbBit.Init;

	[System.NonSerialized] public int m_Mode= 0;

	protected GroundLine m_GroundLine=null;

	public float	m_HP=10;
	public float	m_Dying=0;

	public enum AtbBit : int {
		Shot		=(1<< 0),
		Lasso		=(1<< 1),
		Strike		=(1<< 2),
		Bomb		=(1<< 3),
		Clear		=(1<< 4),
		Boss		=(1<< 5),		//	ボスキャラ属性.
		Guard		=(1<< 6),		// ガード単語やられ.
		Sutegoma	=(1<< 7),
		NoFruit		=(1<< 8),
		Hit			=(1<< 9),
		NoWay		=(1<<10),
		NoJump		=(1<<11),
		Anm0		=(1<<12),
		Anm1		=(1<<13),
		Anm2		=(1<<14),
		Anm3		=(1<<15),
		CommonJumpUp=(1<<16),	// プレイヤーが飛んでいるのを前提にしたジャンプアップ単語.
		CommonJumpDown=(1<<17),	// プレイヤーが飛んでいるのを前提にしたジャンプダウン単語.
		Attack		=(1<<18),
		Fire		=(1<<19),
		/// <summary>
		/// Masks, not single flags: ChkAtb with one is true when any of its bits is set, and
		/// ResetAtb clears them all.
		/// </summary>
		AttackFire						=(Attack | Fire),
		Tamakeshi	=(1<<20),		// 暗転で弾けし
		Dead		=(1<<21),
		NoUchikomiScore=(1<<22),	// 内部ではシべるだけの人かの判定用
		Map			=(1<<23),
		MsOnGround	=(1<<24),
		MsOnFloor	=(1<<25),
		Player		=(1<<26),
		Hori		=(1<<27),
		Verti		=(1<<28),
		Init		=(0),
		AnmReset	=(Anm0 | Anm1 | Anm2 | Anm3 | Attack | Fire),
	};

	public Vector3 m_TgtPos=Vector3.zero;

	/// <summary>
	/// Each rect's position is a center offset from the object and its width and height are half
	/// extents: ChkDefRect compares center distances against summed widths, and the gizmos draw
	/// cubes of size * 2 at that position.
	/// </summary>
	public Rect	[]m_DefRectArray;
	public Rect m_BBoxRect =new Rect(0,0,8,8);		// リソースエディタから得られる矩形.
	public Rect m_AtkRect =new Rect(0,0,0,0);		// リソースエディタから得られる矩形.

	public delegate void ChkDefRectCB( Rect DefRect );

	[HideInInspector] public Vector3 m_StartPos=Vector3.zero;
	[HideInInspector] public Vector3 m_StartLocalPos=Vector3.zero;

	//############################################################################
	//		起動時処理.
	//############################################################################
	public override void _Init () {
		base._Init();
		this.m_StartPos = this.transform.position;
		this.m_StartLocalPos = this.transform.localPosition;
	}

	//############################################################################
	//		アニメーション設定.
	//############################################################################
	public override void AnmSet( int Num ) {
		ResetAtb( AtbBit.AnmReset );
		base.AnmSet(Num);
	}

	//############################################################################
	//		矩形設定.
	//############################################################################
	public void SetBBoxRect( int _CntX,int _CntY,int _W,int _H ) {
		m_BBoxRect=new Rect( _CntX, _CntY, _W, _H );
	}
	public void SetAtkRect( int _CntX,int _CntY,int _W,int _H ) {
		m_AtkRect=new Rect( _CntX, _CntY, _W, _H );
	}
	public void SetDefRect( int _CntX,int _CntY,int _W,int _H ) {
		// An empty array grows to one entry; only entry 0 is replaced, so any further entries keep
		// their old values.
		if( m_DefRectArray.Length == 0 ) {
			System.Array.Resize( ref m_DefRectArray, 1 );
		}
		m_DefRectArray[0]=new Rect( _CntX, _CntY, _W, _H );
	}

	//############################################################################
	//		矩形のチェック.
	//############################################################################
	//
	public bool ChkDefRect( Rect WldRect, float MaxZ =float.MaxValue, ChkDefRectCB FuncCB =null ) {
		Vector3 bp =this.transform.position;
		if( bp.z > MaxZ ) {	// テストゲームするとわかるけど本来は距離チェックの前にＺチェックを行っている.
			return false;
		}
		// Each defense rect is mirrored by the flip flags and moved to world space, then tested
		// against WldRect as center and half extents. Example: center x 10, WldRect.x 20 with
		// width 4 and rect width 8 give distance 10, within 12, so x passes. The first overlap
		// hands its world rect to FuncCB and returns true.
		for( int i=0 ; i<m_DefRectArray.Length ; ++i ) {
			Rect rect =m_DefRectArray[i];

			// ローカル座標を算出.
			Vector3 ovap =(Vector3)rect.position;
			if( DFlagHRev ) {
				ovap.x =-ovap.x;
			}
			if( DFlagVRev ) {
				ovap.y =-ovap.y;
			}
			// ワールド座標を算出.
			ovap+=bp;

			// 計算、計算.
			float distX =Mathf.Abs( ovap.x - WldRect.x );
			if( distX > (WldRect.width + rect.width) ) {
				continue;
			}
			float distY =Mathf.Abs( ovap.y - WldRect.y );
			if( distY > (WldRect.height + rect.height) ) {
				continue;
			}
			if( FuncCB != null ) {
				Rect defrect =new Rect(ovap.x, ovap.y, rect.width, rect.height);
				FuncCB( defrect );
			}
			return true;
		}
		return false;
	}

	//############################################################################
	//		向きセット.
	//############################################################################
	// 真ん中を見る.
	public void Muki2Center() {
		// The flip is set when x >= 0, so an object exactly at 0 flips.
		DFlagHRev = (this.transform.position.x >= 0f);	// [>=]を使っております.
	}

	// 最も近いプレイヤーを向く.
	public wgObjPlayer Muki2NearPlayer() {
		// With no player found the flip stays as it was and null is returned.
		wgObjPlayer player =GameMain.GetNearPlayerX( this.transform.position, 0 );
		if( player ) {
			DFlagHRev =(this.transform.position.x >= player.transform.position.x);
		}
		return player;
	}

	// 開始位置を見る.
	public void Muki2Start() {
		DFlagHRev =(this.transform.position.x >= m_StartPos.x);
	}

	//############################################################################
	//		Ｘ軸移動.
	//############################################################################
	public void XCalcMuki( float Spd ) {
		// Uses the move flag m_MFlagHRev, not the draw flag DFlagHRev.
		this.transform.AddPosX( (m_MFlagHRev)?-Spd:Spd );
	}

	//############################################################################
	//		境界線チェック.
	//############################################################################
	//
	public bool ChkMapBorderX( int Width ) {
		Vector3 v =this.transform.position;
		// True outside half the map width plus the margin on either side; MapW 256 and Width 16
		// give ±144.
		if( v.x < -(StageRoot.MapW*0.5f + Width) ) {
			return true;
		}
		if( this.transform.position.x > (StageRoot.MapW*0.5f + Width) ) {
			return true;
		}
		return false;
	}

	public bool ChkMapBorderY( int Height ) {
		Vector3 v =this.transform.position;
		if( v.y < -(StageRoot.MapH*0.5f + Height) ) {
			return true;
		}
		if( this.transform.position.y > (StageRoot.MapH*0.5f + Height) ) {
			return true;
		}
		return false;
	}

	// 向き基準で判定を行います。向いている状態でマップの端まで行ったか、という判定.
	public bool ChkMapBorderMukiX( float Width ) {
		// Tests only the edge ahead in the move direction: the left one when m_MFlagHRev is set.
		if( m_MFlagHRev ) {
			Vector3 v =this.transform.position;
			if( v.x < -(StageRoot.MapW*0.5f + Width) ) {
				return true;
			}
		} else {
			if( this.transform.position.x > (StageRoot.MapW*0.5f + Width) ) {
				return true;
			}
		}
		return false;
	}

	public bool ChkScrBorderMukiX( float Width ) {
		// World x plus scroll x gives the position on screen, tested against half the screen width
		// plus the margin.
		float scrposx =this.transform.position.x + GameMain._GameMain.m_ScrollPos.x;
		if( m_MFlagHRev ) {
			if( scrposx < -(GameMain.ScrW*0.5f + Width) ) {
				return true;
			}
		} else {
			if( scrposx > (GameMain.ScrW*0.5f + Width) ) {
				return true;
			}
		}
		return false;
	}

	public bool ChkScrBorderX( float Width ) {
		float scrposx =this.transform.position.x + GameMain._GameMain.m_ScrollPos.x;
		if( scrposx < -(GameMain.ScrW*0.5f + Width) ) {
			return true;
		}
		if( scrposx > (GameMain.ScrW*0.5f + Width) ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True once past +Ofs, or past -Ofs when m_MFlagHRev is set.
	/// </summary>
	public bool ChkCenterMukiX( float Ofs ) {
		if( m_MFlagHRev ) {
			Vector3 v =this.transform.position;
			if( v.x < -Ofs ) {
				return true;
			}
		} else {
			if( this.transform.position.x > Ofs ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True once m_TgtPos.x lies behind the character in its move direction.
	/// </summary>
	public bool ChkTgtMukiX() {
		bool ret;
		if( m_MFlagHRev ) {
			Vector3 v =this.transform.position;
			ret = ( v.x < m_TgtPos.x );
		} else {
			ret = ( this.transform.position.x > m_TgtPos.x );
		}
		return ret;
	}

	//############################################################################
	//		近くにいるプレイヤー.
	//############################################################################
	public wgObjPlayer GetNearPlayerX() {
		return GameMain.GetNearPlayerX( this.transform.position, 0 );
	}

	//############################################################################
	//		境界線へ.
	//############################################################################
	//
	public void PosX2Border(float Width) {
		// An x of exactly 0 snaps to the right border.
		if( this.transform.position.x < 0 ) {
			this.transform.SetPosX( -(StageRoot.MapW*0.5f + Width) );
		} else {
			this.transform.SetPosX(  (StageRoot.MapW*0.5f + Width) );
		}
	}

	//############################################################################
	//		属性.
	//############################################################################
	public bool ChkAtb( AtbBit Bit ) {
		return ( (m_Atb&(int)Bit)!=0);
	}

	public void SetAtb( AtbBit Bit ) {
		m_Atb|=(int)Bit;
	}

	public void ResetAtb( AtbBit Bit ) {
		m_Atb&=~(int)Bit;
	}

	public void SetGroundLine( int Index ) {
		m_GroundLine =StageRoot.GetGroundLine(Index);
	}

	//############################################################################
	//		デバッグ表示.
	//############################################################################
	protected virtual void OnDrawGizmosSelected() {
		Gizmos.color =Color.red;
		// The crosshair places m_TgtPos relative to the parent's position, or the object's own
		// without a parent; each line runs 256 units each way.
		Vector3 tv =(this.transform.parent)?this.transform.parent.position:this.transform.position;
		tv.x += m_TgtPos.x;
		tv.y += m_TgtPos.y;
		Gizmos.DrawLine( tv - Vector3.up*(256), tv + Vector3.up*(256) ); 
		Gizmos.DrawLine( tv - Vector3.left*(256), tv + Vector3.left*(256) ); 

		Rect rect;
		Vector3 vtmp;
		// 防御矩形.
		if( m_DefRectArray != null ) {
			for( int i=0 ; i<m_DefRectArray.Length ; ++i ) {	// 防御矩形.
				rect =m_DefRectArray[i];
				// Center minus size/2 is the rect position; only the horizontal flip mirrors it
				// here, and the cube is size * 2 because sizes are half extents.
				vtmp =new Vector3( rect.center.x - rect.size.x*0.5f , rect.center.y - rect.size.y*0.5f, 0 );
				if( m_DFlagHRev ) {
					vtmp.x =vtmp.x*-1;
				}
				vtmp+=this.transform.position;
				Gizmos.color =new Color(0,1,0,0.5f);
				Gizmos.DrawCube( vtmp, rect.size*2 );
				Gizmos.color =new Color(0,1,0,1);
				Gizmos.DrawWireCube( vtmp, rect.size*2 );
			}
		}
		if( ChkAtb( AtbBit.Attack ) ) {	// 攻撃矩形あり.
			rect =m_AtkRect;
			vtmp =new Vector3( rect.center.x - rect.size.x*0.5f , rect.center.y - rect.size.y*0.5f, 0 );
			if( m_DFlagHRev ) {
				vtmp.x =vtmp.x*-1;
			}
			vtmp+=this.transform.position;
			Gizmos.color =new Color(1,0,0,0.5f);
			Gizmos.DrawCube( vtmp, rect.size*2 );
			Gizmos.color =new Color(1,0,0,1);
			Gizmos.DrawWireCube( vtmp, rect.size*2 );
		}
		// 接地矩形.
		rect =m_BBoxRect;
		// The body box is not mirrored by either flip.
		vtmp =this.transform.position + new Vector3( rect.center.x - rect.size.x*0.5f, rect.center.y - rect.size.y*0.5f, 0 );
		Gizmos.color =Color.yellow;
		Gizmos.DrawWireCube( vtmp, rect.size*2 );
	}

	//############################################################################
	//		エフェクト（シャドウキングのやつ）.
	//############################################################################
	public GameObject GenEffOld( Vector3 Ofs, int Alg, int Anm, int SpdX, int SpdY ) {
		if( this.DFlagHRev ) {
			Ofs.x =-Ofs.x;
		}
		GameObject genobj =ObjGen( "ObjEffOld", this.transform.position + Ofs, 0 );
		wgObjEffOld eff =genobj.GetComponent<wgObjEffOld>();
		eff.DFlagHRev =this.DFlagHRev;
		eff.SetPram( this, Alg, Anm, 0, SpdX, SpdY );
		return genobj;
	}

}	// wgObjCharacter.
