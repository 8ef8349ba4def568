/*
 * Drives one player's aiming cursor each step. It pulses a shared material tint, hides its
 * sprites, then re-shows them and chooses an animation from the player's step, character and gun.
 * It moves by pad input within screen and ground limits. For the Bullet character it slides toward
 * the nearest enemy in range; for Doris it lays out sub cursors. _Init must run first, since it
 * caches the material and starting position that _Step relies on.
 */
using UnityEngine;

public class wgObjCursor : wgObjEffect
{
	public wgObjPlayer	m_Player;
	public SFCGSpriteRenderer	m_CursorIndex;

	public SFCGSpriteRenderer[]	m_DorisSub;
	public SFCGSpriteRenderer	m_BulletRangeCursor;

	public GameObject	m_DorisSubCnt;

	float	SpdX = wgObjBase.Fix2Float(1024);
	float	SpdY = wgObjBase.Fix2Float(1024);

	Vector3	m_Pos;

	int CursorW = 4;
	int CursorH = 4;

	float	m_DorisSubFade;
	int		m_DorisPowOld;

	float	m_FlashTimer;

	int[]	SETbl = new int[] {
		16480, 16481, 16482, 16483, 16484, 16485,
	};

	Material	m_Material;

	public override void _Init()
	{
		base._Init();
		m_SpriteRenderer.m_Atb		= m_Player.m_PlIndex;
		m_CursorIndex.m_SpriteNum	= m_Player.m_PlIndex + 1;
		// Starting phase is a quarter cycle per player index, so index 1 pulses a quarter period
		// behind index 0.
		m_FlashTimer				= m_Player.m_PlIndex / 4.0f;

		// Renderer.material gives this object its own material instance. The Doris subs and the
		// range cursor are pointed at it so that one SetColor tints all of them.
		m_Material = GetComponent<Renderer>().material;

		m_Pos = transform.position;

		// DorisSub
		if(m_DorisSubCnt != null) {
			m_DorisSubCnt.transform.position = transform.position;
		}
		for(int i = 0; i < m_DorisSub.Length; i++) {
			if(m_DorisSub[i]) m_DorisSub[i].m_Renderer.material = m_Material;
		}

		if(m_BulletRangeCursor) m_BulletRangeCursor.m_Renderer.material = m_Material;
	}

	public override void _Step()
	{
		// Advances 1/30 per step and wraps past 1, so one pulse lasts 30 steps and f swings
		// between 0.9 and 1.1.
		m_FlashTimer += (1.0f / 30.0f);
		if(m_FlashTimer > 1.0f) m_FlashTimer -= 1.0f;

		float f = (Mathf.Sin(m_FlashTimer * Mathf.PI * 2) * 0.1f + 1.0f);
		m_Material.SetColor("_TintColor", new Color(f, f, f, 1));

		// Everything is hidden first and re-shown only on the chosen path, so the early return
		// leaves the cursor invisible.
		m_SpriteRenderer.enabled	= false;
		m_CursorIndex.enabled		= false;
		if(m_BulletRangeCursor != null) m_BulletRangeCursor.enabled = false;

		if(!GameMain.ChkPadActive() || m_Player.ChkFlag(wgObjPlayer.Flag.Dead)) {
			ClearDolisCursor();
			return;
		}

		m_CursorIndex.enabled		= true;
		m_SpriteRenderer.enabled	= true;

		if (GameMain.isNewEffect) {
			// Branch order sets priority: player step 6 first, then dynamite or step 11, then
			// Doris, then gatling mode, and finally the animation 20 plus the gun index.
			if( m_Player.Step0() == 6 ) {
				ClearDolisCursor();
				if(m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis) AnmSetChk(32);
				else AnmSetChk(29);
			}
			else if(m_Player.isDynamiteCursor || m_Player.Step0() == 11) {
				ClearDolisCursor();
				AnmSetChk(28);
			} else if (m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis) {
				DolisCursor();
			} else if (m_Player.PlayerInfo().isGatlingMode) {
				ClearDolisCursor();
				AnmSetChk(26);
			} else {
				if(m_Player.m_ChrIndex == GameMain.ChrIndex.Bullet) {
					BulletCursor();
				}

				AnmSetChk( 20 + (int)m_Player.GetGun() );
			}

		} else if(m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis) {
			if( m_Player.Step0() == 6 ) {
				ClearDolisCursor();
				if(m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis) AnmSetChk(32);
			} else {
				DolisCursor();
			}

		} else {
			AnmSetChk( 10 + (int)m_Player.GetGun() );
		}

		if(m_Player.ChkFlag(wgObjPlayer.Flag.MoveCursor)) {
			if(m_Player.PadLev(1)) m_Pos.x += -SpdX;
			if(m_Player.PadLev(2)) m_Pos.x +=  SpdX;
			if(m_Player.PadLev(4)) m_Pos.y +=  SpdY;
			if(m_Player.PadLev(8)) m_Pos.y += -SpdY;
		}

		m_Pos.x = ClipScreenX(m_Pos.x, CursorW);

		// The top limit follows the sub camera: half the screen height above its y, less the
		// cursor height. The bottom limit stays 48 above the ground.
		float h = GameMain.ScrH/2 + GameMain.GetSubCamera().transform.position.y - CursorH;
		if(m_Pos.y > h) {
			m_Pos.y = h;
		}
		if(m_Pos.y < StageRoot.Ground + 48) {
			m_Pos.y = StageRoot.Ground + 48;
		}

		// The Bullet character sets the transform through BulletCursor, which may pull it off
		// m_Pos toward a target.
		if( m_Player.m_ChrIndex == GameMain.ChrIndex.Bullet ) {
			BulletCursor();
		} else {
			transform.position = m_Pos;
		}
	}

	void BulletCursor()
	{
		// Locking works only while the player is in step 5; otherwise the cursor sits on m_Pos.
		if( m_Player.Step0() == 5 ) {
			Vector3		_TgtPos = new Vector3();
			bool		_Lock = false;

			float		_MinLen = float.MaxValue;

			// The callback always returns false; the nearest candidate is collected through the
			// captured locals.
			wgObjSys.CrawObject(
				8,

				((wgObjBase wgObj, object Data) => {
					wgObjEnemy	_Obj = wgObj as wgObjEnemy;

					if(_Obj == null) return false;

					if(!_Obj.isInit) return false;

					if(_Obj.ChkAtb(wgObjEnemy.AtbBit.Strike)) return false;
					if(_Obj.ChkAtb(wgObjEnemy.AtbBit.Map)) return false;
					if(_Obj.ChkAtb(wgObjEnemy.AtbBit.Shot) && _Obj.ChkAtb(wgObjEnemy.AtbBit.Bomb)) return false;
					if(_Obj.m_DefRectArray.Length == 0) return false;

					Vector3		Pos = _Obj.transform.position;
					// The aim point is the first defense rect's offset, mirrored in x when the
					// enemy is flipped.
					Pos.x += _Obj.m_DefRectArray[0].x * (_Obj.m_DFlagHRev ? -1 : 1);
					Pos.y += _Obj.m_DefRectArray[0].y;

					Vector3		Vec = Pos - m_Pos;
					Vec.z = 0;
					float		mlen = Vec.magnitude;

					// Only enemies within 64 units in the x-y plane qualify.
					if(mlen > 64.0f) return false;

					if(mlen < _MinLen) {
						_MinLen		= mlen;
						_TgtPos		= Pos;
						_Lock		= true;
					}
					return false;
				}), null
			);

			if(!_Lock) _TgtPos = m_Pos;

			// Covers 30% of the remaining distance per step, so the reticle slides onto a target,
			// or back to m_Pos, rather than jumping.
			transform.position = Vector3.Lerp(transform.position, _TgtPos, 0.3f);
			transform.SetPosZ(m_Pos.z);

			m_BulletRangeCursor.enabled = true;
			m_BulletRangeCursor.transform.position = m_Pos;
			// >> binds before &, so this cycles four frames, each held 4 ticks. For example, timer
			// 13 with index 0 gives 94 + 3 = 97.
			m_BulletRangeCursor.m_SpriteNum = 94 + ((GameMain.SystemTimer + m_Player.m_PlIndex) >> 2 & 3);

		} else {
			transform.position = m_Pos;
		}
	}

	void ClearDolisCursor()
	{
		for(int i = 0; i < m_DorisSub.Length; i++) {
			if(m_DorisSub[i]) m_DorisSub[i].gameObject.SetActive(false);
		}
	}

	void DolisCursor()
	{
		AnmSetChk(30);

		wgObjPlayerDoris	player = (wgObjPlayerDoris)m_Player;

		// Spread grows 0.1 per step and reaches full offsets after 10 steps.
		m_DorisSubFade += 1.0f/10.0f;
		if(m_DorisSubFade > 1) m_DorisSubFade = 1.0f;

		// A power increase plays the sound for the new level and restarts the spread at 0, so the
		// subs fan out again.
		if(m_DorisPowOld < player.m_Pow) {
			SoundManager.StartSound(SETbl[player.m_Pow - 1]);
			m_DorisSubFade = 0;
		}
		m_DorisPowOld = player.m_Pow;

		// All subs are hidden, then only the first m_CurPos.Length are reactivated below.
		ClearDolisCursor();

		float fade = 1.0f - (1.0f - m_DorisSubFade) * (1.0f - m_DorisSubFade);

		m_DorisSubCnt.transform.position = Vector3.Lerp(m_DorisSubCnt.transform.position, transform.position, 0.3f);

		for(int i = 0; i < player.m_CurPos.Length; i++) {
			m_DorisSub[i].gameObject.SetActive(true);

			m_DorisSub[i].m_SpriteNum = 105;
			if (GameMain.isNewEffect) {
				m_DorisSub[i].m_SpriteNum += ((GameMain.SystemTimer + m_Player.m_PlIndex) >> 2 & 3);
			}

			Vector2	Pos = player.GetCurPos(i);

			// Offsets scale linearly with the spread: five steps after a power-up, each sub sits
			// halfway out.
			m_DorisSub[i].transform.SetLocalPosX(Pos.x * m_DorisSubFade);
			m_DorisSub[i].transform.SetLocalPosY(Pos.y * m_DorisSubFade);
		}
	}
}
