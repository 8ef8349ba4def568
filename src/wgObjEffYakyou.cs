/*
 * Animates a thrown object that tumbles out on an arc away from a target point. In the newer
 * effect mode it bounces twice before lying on the ground and blinking out; in the older mode it
 * is released on first landing or when its wait runs out. SetTarget must be called before the
 * first _Step, since step 0 reads the target and the sprite table.
 */
using UnityEngine;

public class wgObjEffYakyou : wgObjEffect
{
	wgObjPlayer.GunType	m_GunType;
	Vector3	m_TgtPos;

	float m_AglZ;
	float m_AglSpd;
	float m_Frame;

	float	m_Wait;

	int[]	m_SprTbl;

	int[][]	SprTbl = {
		new int[] { 76,  77,  78,  79,  80,  81,  74,  75,  76,  77,  78,  79,  80,  81,  74,  75, },
		new int[] { 84,  85,  86,  87,  88,  89,  90,  91,  92,  93,  94,  95,  96,  97,  82,  83, },
		new int[] {102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113,  98,  99, 100, 101, },
	};

	public void SetTarget(Vector3 TgtPos, wgObjPlayer.GunType GunType)
	{
		m_TgtPos	= TgtPos;
		m_GunType	= GunType;

		// Each table holds 16 sprites, one per 22.5-degree rotation.
		switch(GunType) {
		case wgObjPlayer.GunType.SGun:
			m_SprTbl = SprTbl[1];
			break;
		case wgObjPlayer.GunType.GGun:
		case wgObjPlayer.GunType.VGun:
			m_SprTbl = SprTbl[2];
			break;
		case wgObjPlayer.GunType.MGun:
		case wgObjPlayer.GunType.LGun:
		case wgObjPlayer.GunType.PGun:
		default:
			m_SprTbl = SprTbl[0];
			break;
		}
		if(!GameMain.isNewEffect) {
			m_SprTbl = SprTbl[0];
		}
	}

	public override void _Step()
	{
		int		step = m_Step0;

		switch(step) {
		case 0:
			if (GameMain.isNewEffect) {
				m_Wait = 30 + 30 + GameMain.GetRandom(30);
			} else {
				m_Wait = 15 + GameMain.GetRandom(15);
			}

			Vector3	Vec = m_TgtPos - transform.position;
			// Launch direction comes from the offset to the target. For example, an offset of
			// (-32, 32) gives (1, 3), which becomes about (0.63, 4.79) after normalising to length
			// 4, adding 1 to y and halving x.
			m_Spd.x = Vec.y / 32.0f;
			m_Spd.y = (Mathf.Abs(Vec.x) + 64.0f) / 32.0f;
			m_Spd.z = 0;

			// A target to the right mirrors the sprite and sends the object leftward.
			if(Vec.x > 0) {
				DFlagHRev = true;
				m_Spd.x = -m_Spd.x;
			}

			m_Spd = Vector3.Normalize(m_Spd) * ((4.0f + GameMain.GetRandomF(1)));
			m_Spd.y += 1.0f;
			m_Spd.x *= 0.5f;

			m_AglSpd = GameMain.GetRandomFPM(1);
			m_AglZ   = 30;
			m_Frame	 = GameMain.GetRandom(16);

			transform.AddPosX(Vec.x * 0.02f);
			transform.AddPosY(Vec.y * 0.05f);
			transform.AddPosZ(1);

			Step0Inc();
			break;
		case 1:
			m_AglSpd *= 0.95f;
			m_AglZ	 += m_AglSpd * 4;

			m_Spd *= 0.999f;
			m_Spd.y -= 0.5f;

			transform.AddPos(m_Spd.x, m_Spd.y, 0);

			if(!GameMain.isNewEffect) {
				m_Wait --;
				if(m_Wait < 0) {
					Release();
					return;
				}
			}

			if(m_Spd.y < 0) {
				Vector3		Pos = transform.position;
				if(Pos.y < StageRoot.Ground + 4) {
					if(!GameMain.isNewEffect) {
						Release();
						return;
					}
					// First landing: horizontal speed drops to a quarter plus a random jitter, and
					// the object rebounds at half its falling speed.
					m_Spd.x = m_Spd.x * 0.25f + GameMain.GetRandomFPM(0.5f);
					m_Spd.y = m_Spd.y * -0.5f;
					transform.SetPosY(StageRoot.Ground + 4);
					m_AglSpd = GameMain.GetRandomFPM(1);
					Step0Inc();
				}
			}
			break;
		case 2:
			m_Spd *= 0.99f;
			m_Spd.y -= 0.5f;

			m_AglSpd *= 0.95f;
			m_AglZ	 += m_AglSpd * 4;

			transform.AddPos(m_Spd.x, m_Spd.y, 0);

			if (m_Spd.y < 0) {
				if (transform.position.y < StageRoot.Ground + 4) {
					m_AglSpd = GameMain.GetRandomFPM(1);
					m_Spd.x	= GameMain.GetRandomFPM(1) * 0.05f;
					// Second landing lays it flat at 90 degrees plus a multiple of 180.
					m_AglZ	 = GameMain.GetRandom(2) * 180 + 90;
					transform.SetPosY(StageRoot.Ground + 4);
					Step0Inc();
				}
			}
			break;
		case 3:
			transform.SetPosY(StageRoot.Ground + 4);

			// A GGun object neither rolls nor slides once grounded.
			if(m_GunType != wgObjPlayer.GunType.GGun) {
				m_AglZ += m_AglSpd;
				transform.AddPosX(m_Spd.x);
			}

			m_Wait--;
			if(m_Wait < 0) {
				Release();
				return;
			}
			break;
		}

		// While m_Wait is under 30, every third count shows sprite 0, producing a blink. In the
		// newer mode m_Wait starts at 60 or more and only counts down on the ground.
		if(m_Wait < 30 && (m_Wait % 3) == 0) {
			m_SpriteRenderer.m_SpriteNum = 0;
		} else {
			// Angle 30 gives 30/22.5 ≈ 1.33, which rounds to index 1; & 15 wraps any angle into
			// the 16 entries.
			m_SpriteRenderer.m_SpriteNum = m_SprTbl[(int)Mathf.Round(m_AglZ / 22.5f) & 15];
		}
	}
}
