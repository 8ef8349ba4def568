/*
 * Drives one enemy type that waits through its move animation, locks onto the nearest player,
 * flashes, and then fires a ring of shots around a point above that target before returning to its
 * move step. _Step dispatches through a table indexed by m_Step0. Entries 0 to 3 are the shared
 * init, strike, damage and dead steps, and 5 to 7 form the attack cycle: 5 waits for AtbBit.Anm3
 * and stores the target, 6 waits for that bit to clear and resets m_Timer, and 7 counts frames and
 * spawns shots until it sends control back to step 5.
 */
using UnityEngine;

public class wgObjEnSt8D : wgObjEnemy
{
	private int m_Timer;

	/// <summary>
	/// Six spawn offsets in a hexagon around the body. _StepAttack uses index (N&gt;&gt;1)%6, so
	/// each offset fires two consecutive shots.
	/// </summary>
	static Vector2[] PosOfs = new Vector2[]
	{
		new Vector2(0, 12),
		new Vector2(10, 6),
		new Vector2(10, -6),
		new Vector2(0, -12),
		new Vector2(-10, -6),
		new Vector2(-10, 6),
	};

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public override void _Init()
	{
		base._Init();
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public override void _Step()
	{
		// Indexed directly by m_Step0. Steps 4 and 8 run the shared ground movement.
		StepDelegate[] STEP = new StepDelegate[]
		{
			StepInit,
			StepStrike,
			StepDamage,
			_StepDead,
			StepCommon,
			_StepMove,
			_StepFlash,
			_StepAttack,
			StepCommon,
		};

		Step0TblJumpEnemy(STEP);
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	void _StepDead()
	{
		StepDead();
		// Runs after _PriStep has computed both flashes, so zeroing them here keeps the dying
		// sprite untinted.
		m_DmgFlash = 0;
		m_DyingFlash = 0;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	void _StepMove()
	{
		AnmSetChk();
		wgObjPaletteAnm PAnm = gameObject.GetComponent<wgObjPaletteAnm>();
		PAnm.m_Mode = wgObjPaletteAnm.MODE.St8_3;

		if(ChkAtb(AtbBit.Anm3))
		{
			m_TgtPos = GetNearPlPos();
			Step0Inc();
		}
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	void _StepFlash()
	{
		wgObjPaletteAnm PAnm = gameObject.GetComponent<wgObjPaletteAnm>();
		PAnm.m_Mode = wgObjPaletteAnm.MODE.St8_3Flash;

		if(!ChkAtb(AtbBit.Anm3))
		{
			m_Timer = 0;
			Step0Inc();
		}
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	void _StepAttack()
	{
		m_Timer++;
		// Fires only on frames where m_Timer is a multiple of 4, so N counts shots: m_Timer 4
		// gives N 1, 8 gives N 2.
		if((m_Timer & 3) != 0)return;
		int N = m_Timer >> 2;

		// Shots N 1 to 36 make three laps of the 12 ring points. At m_Timer 148, N becomes 37 and
		// the attack ends.
		if(N>36)
		{
			AnmSet(5);
			Step0Set(5);
			return;
		}

		Vector3 Tgt = m_TgtPos;
		Tgt.y += 40.0f;
		// Aim points lie on a radius-48 circle centred 40 above the target. For N%12 = 3, sin
		// gives 1 and cos gives 0, so the point is 48 to the side, mirrored when the target x is
		// negative.
		Tgt.x += Mathf.Sin(Mathf.PI*2.0f*(N % 12)/12.0f)*48.0f*(m_TgtPos.x>=0.0f ? 1.0f:-1.0f);
		Tgt.y += Mathf.Cos(Mathf.PI*2.0f*(N % 12)/12.0f)*48.0f;

		GenNormalShot(PosOfs[(N>>1)%6], Tgt, 2);
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public void GenNormalShot(Vector3 Pos, Vector3 TgtPos, int Spd)
	{
		// Mirrors the local offset when flipped, then adds the enemy position to get a world spawn
		// point.
		Pos.x *= DFlagHRev ? -1.0f:1.0f;
		Pos += transform.position;

		GameObject O = ObjGen("ObjEnShotNormal", Pos, 0);
		wgObjEnShotNormal EShot = O.GetComponent<wgObjEnShotNormal>();
		EShot.DFlagHRev = DFlagHRev;
		EShot.SetParam(Spd, TgtPos, 0);
	}
}
