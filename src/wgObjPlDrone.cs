/*
 * Controls a drone that hovers above its player and runs a state machine chosen by Step0. It
 * follows the cursor to pick facing, fires through the player's shared shot routine, strikes
 * nearby enemies, swings out on a lasso toward the cursor, and drops bombs. Public methods such as
 * StartChatch, AddDamage, StartLasso and GoBomb switch states by setting Step0 to a table index.
 * The Strike attribute is cleared every step and set again only when FlashStrike finds a
 * strike-flagged enemy close by.
 */
using UnityEngine;

public class wgObjPlDrone : wgObjPlShot
{
	public wgObjCursor		m_Cursor;

	public SFCGSpriteRenderer[]	BombRenderer;

	Vector3	m_PosBackup;

	float   m_Timer;
	int		m_AglX, m_AglY;

	float  m_CatchTime;
	float  m_CatchTimeMax;
	float  m_CatchOfsTime;

	int		m_MutekiTimer;

	public override void _Init()
	{
		base._Init();

		m_SpriteRenderer.m_Atb = m_Player.m_PlIndex;
	}

	public override void _PriStep()
	{
		base._PriStep();
	}

	public override void _Step()
	{
		// The index in this table equals Step0, so the numbers used by Step0Set elsewhere depend
		// on this order.
		StepDelegate[] StepTbl = {
			StepInit,
			StepNormal,
			StepShot,
			StepStrike,

			StepCatch,
			StepCatchUp,

			StepDamage,
			StepLasso,
			StepGuts,
			StepBomber,
			StepGameOver,
		};

		ResetAtb(wgObjCharacter.AtbBit.Strike);

		Step0TblJump(StepTbl);
	}

	public override void _PostStep()
	{
		m_MutekiTimer--;
		if(m_MutekiTimer < 0) {
			m_MutekiTimer = 0;
		}

		base._PostStep();

		// Tints by player color normally. While Strike is set, ticks 0–1 of every 4 use bank 0
		// with attribute 1 or 2, alternating every 4 ticks.
		m_SpriteRenderer.m_Atb      = m_Player.PlayerInfo().m_Color * 2;
		m_SpriteRenderer.m_AtbBank  = 1;

		if(ChkAtb(wgObjCharacter.AtbBit.Strike)) {
			if ((GameMain.SystemTimer & 2) == 0) {
				m_SpriteRenderer.m_AtbBank = 0;
				m_SpriteRenderer.m_Atb = ((GameMain.SystemTimer & 4) != 0 ? 2 : 1);
			}
		}
	}

	void StepInit()
	{
		AnmSet(0);
        Step0Inc();
	}

	void StepNormal()
	{
        // Priority: guts flag, then strike on pad trigger 16, then entering the shot state when
        // the player is in step 5.
        if (GameMain._GameMain.m_GutsFlag) {
            Step0Set(8);
            return;
        }

		FlashStrike();

		if(m_Player.PadTrg(16) && ChkAtb(wgObjCharacter.AtbBit.Strike)) {
			Step0Set(3);
			return;
		}

		if (m_Player.Step0() == 5) {
			Step0Inc();
			return;
		}

		if(ChkAtb(wgObjCharacter.AtbBit.Strike)) {
			AnmSetChk(2);
		} else {
			AnmSub();
		}

		MoveSub();
	}

	void StepShot()
	{

		FlashStrike();

		if(m_Player.Step0() != 5) {
			Step0Set(1);
			return;
		}

		AnmSub();
		MoveSub();

		// Fires from the drone's own position using the player's shot work.
		wgObjPlayer.StepShotSub(0, 1, transform.position, this, m_Player, m_Cursor, ref m_Player.m_ShotWork);
	}


	void StepStrike()
	{
		m_Player.m_WindowFace = BarPlayer.WindowType.FaceStare;

		if(m_Step1 == 0) {
			AnmSet(3);
			m_Step1++;
		}

		MoveSub();

		// StrikeHit is called on every step that the animation marks with Attack.
		if(ChkAtb(wgObjCharacter.AtbBit.Attack)) {
			m_Player.StrikeHit(this);
		}

		if(AnmSync()) {
			Step0Set(1);
			return;
		}

	}

	void StepCatch()
	{
		AnmSetChk(4);

		// On leaving catch, the target is reset to the current spot so that MoveSub resumes from
		// here without a jump.
		if(m_Player.Step0() != 4 || !m_Player.ChkFlag(wgObjPlayer.Flag.BulletCatch)) {
			m_TgtPos = transform.position;
			Step0Set(1);
			return;
		}

		if(m_CatchTimeMax > m_CatchTime) {
			m_CatchTime += 1;
		}
		float	f = m_CatchTime/m_CatchTimeMax;
		// Closes 30% of the gap each step toward 46 above the bullet player's top.
		transform.SetPosX(Mathf.Lerp(transform.position.x, ((wgObjPlayerBullet)m_Player).m_TopPos.x, 0.3f));
		transform.SetPosY(Mathf.Lerp(transform.position.y, ((wgObjPlayerBullet)m_Player).m_TopPos.y + 46.0f, 0.3f));
	}
	void StepCatchUp()
	{
		AnmSetChk(4);

		if(m_Player.Step0() != 4 || !m_Player.ChkFlag(wgObjPlayer.Flag.BulletCatch)) {
			m_TgtPos = transform.position;
			Step0Set(1);
			return;
		}

		transform.SetPosX(((wgObjPlayerBullet)m_Player).m_TopPos.x);
		transform.SetPosY(((wgObjPlayerBullet)m_Player).m_TopPos.y + 46.0f);
	}

	void StepDamage()
	{
		// Reset on every damage step, so the 30-step block counts down only after this state ends.
		m_MutekiTimer = 30;

		m_Spd.y += m_Acc.y;
		// Only upward speed moves it.
		if(m_Spd.y > 0) {
			transform.AddPosY(m_Spd.y);
		}

		if(AnmSync()) {
			m_TgtPos = transform.position;
			Step0Set(1);
			return;
		}
	}

	void StepLasso()
	{
		// Step1 0 waits beside the player; IncLasso moves it to 1. Steps 1 and 3 blend between the
		// saved start and the cursor over 12 steps each, clamped by Lerp. An x swing of
		// cos(π·t)·64 runs from +64 to -64 over 38 steps and is mirrored by facing.
		switch(m_Step1) {
		case 0:
			AnmSetChk(50);

			if(m_Player.Step0() != 6) {
				m_CatchOfsTime = 0;
				m_CatchTime = 1;
				Step0Set(1);
				return;
			}
			m_CatchOfsTime = 0;
			m_CatchTime    = 1;
			MoveSub();
			m_PosBackup = transform.position;
			break;
		case 1:
			AnmSetChk(51);

			Vector3	Pos = m_Player.m_ObjCurosr.transform.position;
			m_CatchOfsTime += 1.0f/38.0f;
			Pos.x += Mathf.Cos(Mathf.PI * m_CatchOfsTime) * 64.0f * (!m_DFlagHRev ? 1 : -1);

			m_CatchTime -= 1.0f/12.0f;
			Vector3	NewPos = Vector3.Lerp(Pos, m_PosBackup, m_CatchTime);
			transform.position = NewPos;
			transform.SetPosZ(28);
			if(AnmSync()) { Step1Inc(); }
			break;
		case 2:
			AnmSetChk(52);

			Vector3	Pos2 = m_Player.m_ObjCurosr.transform.position;
			m_CatchOfsTime += 1.0f/38;
			Pos2.x += Mathf.Cos(Mathf.PI * m_CatchOfsTime) * 64.0f * (!m_DFlagHRev ? 1 : -1);

			transform.position = Pos2;
			transform.SetPosZ(36);
			if(AnmSync()) { Step1Inc(); }
			else {
				// The lasso test uses an 8 by 8 rect, and a sound plays on a hit.
				if (ShotLassoEn(new Rect(0, 0, 8, 8))) {
					SoundManager.StartSound(20545);
				}
			}
			break;
		case 3:
			AnmSetChk(53);

			Vector3	Pos3 = m_Player.m_ObjCurosr.transform.position;
			m_CatchOfsTime += 1.0f/38.0f;
			Pos3.x += Mathf.Cos(Mathf.PI * m_CatchOfsTime) * 64.0f * (!m_DFlagHRev ? 1 : -1);


			m_CatchTime += 1.0f/12;
			Vector3	NewPos3 = Vector3.Lerp(Pos3, m_PosBackup, m_CatchTime);
			transform.position = NewPos3;
			transform.SetPosZ(28);
			if(AnmSync()) { Step0Set(1); }
			break;
		}
	}

	void StepGuts()
	{
		AnmSetChk(54);
		MoveSub();
	}

	void GenBall(float x, float y)
	{
		// Each ball spawns at its offset one unit nearer in z and receives that same offset.
		GameObject	_ObjWork = ObjGen("ObjPlShotDroneBomb", transform.position + new Vector3(x, y, -1), 0);
		wgObjPlShotDroneBomb	_wgObj = _ObjWork.GetComponent<wgObjPlShotDroneBomb>();
		_wgObj.SetParam(transform.gameObject, x ,y);
	}

	void StepBomber()
	{
		switch(m_Step1) {
		case 0:
			AnmSet(55);

			m_Step1++;

			break;
		case 1:
			// Anm3 acts as an animation cue. It is cleared when handled so the same cue fires only
			// once: the first cue throws four mirrored ball pairs, and the second spawns the
			// bomber.
			if(ChkAtb(wgObjCharacter.AtbBit.Anm3)) {
				ResetAtb(wgObjCharacter.AtbBit.Anm3);

				GenBall(-4, 22);
				GenBall( 4, 22);

				GenBall(-12, 20);
				GenBall( 12, 20);

				GenBall(-22, 15);
				GenBall( 22, 15);

				GenBall(-28,  6);
				GenBall( 28,  6);

				m_Step1++;
			}
			break;
		case 2:
			if(ChkAtb(wgObjCharacter.AtbBit.Anm3)) {
				ResetAtb(wgObjCharacter.AtbBit.Anm3);

				GameObject gameObject = ObjGen("ObjPlShotBomber", transform.position, 0);
				wgObjPlShotBomber wgObj = gameObject.GetComponent<wgObjPlShotBomber>();
				wgObj.m_Player	= m_Player;

				m_Step1++;
			}
		
			break;
		case 3:
			if(AnmSync()) {
                Step0Set(1);
				return;
			}
			break;
		}

		MoveSub();
	}

	void StepGameOver()
	{
	}

	void AnmSub()
	{
		if(m_Cursor == null) {
			AnmSetChk(10);
			return;
		}

		Vector3	Vec = m_Cursor.transform.position - transform.position;

		// An exact zero keeps the previous facing.
		if(Vec.x < 0) m_DFlagHRev = true;
		if(Vec.x > 0) m_DFlagHRev = false;

		Vec.x = Mathf.Abs(Vec.x);

		m_AglX = 0;
		if(Vec.x > 128) {
			m_AglX = 3;
		} else
		if(Vec.x > 64) {
			m_AglX = 2;
		} else
		if(Vec.x > 16) {
			m_AglX = 1;
		}

		// Vertical distance is not made absolute, so a cursor below the drone gives row 0. For
		// example, dx -100 and dy 20 give AglX 2 and AglY 1, which is animation 34.
		m_AglY = 0;
		if(Vec.y > 128) {
			m_AglY = 3;
		} else
		if(Vec.y > 64) {
			m_AglY = 2;
		} else
		if(Vec.y > 16) {
			m_AglY = 1;
		}

		AnmSetChk(10 + m_AglY * 10 + m_AglX * 2);
	}

	void MoveSub(bool UpdateTransform = true)
	{
		// Wraps 0 to 1 every 100 steps, giving a ±4 bob.
		m_Timer += 0.01f;
		m_Timer -= (int)m_Timer;

		Vector3	PlPos = m_Player.transform.position;

		// Hover height falls from 56 to 8 as the horizontal gap grows from 16 to 64; a gap of 40
		// gives 0.5, which is a height of 32.
		float	ofsx = (Mathf.Abs(PlPos.x - m_TgtPos.x) - 16) / 48.0f;
		ofsx  = Mathf.Max(ofsx, 0);
		ofsx  = Mathf.Min(ofsx, 1);

		PlPos.y += Mathf.Lerp(56, 8, ofsx);

		m_TgtPos.y = Mathf.Lerp(m_TgtPos.y, PlPos.y, 0.03f);

		// Horizontal easing has an 8-unit dead zone and runs at half the vertical rate.
		if(Mathf.Abs(m_TgtPos.x - PlPos.x) > 8) {
			m_TgtPos.x = Mathf.Lerp(m_TgtPos.x, PlPos.x, 0.015f);
		}

		if(UpdateTransform) {
			Vector3		NewPos = m_TgtPos + new Vector3(
				0,
				Mathf.Sin(m_Timer * Mathf.PI * 2) * 4.0f,
				0
			);

			transform.SetPosX(NewPos.x);
			transform.SetPosY(NewPos.y);
			transform.SetPosZ(2);
		}
	}

	protected virtual void FlashStrike()
	{
		if(m_Player.ChkFlag(wgObjPlayer.Flag.Dead)) {
			return;
		}

		ResetAtb(wgObjCharacter.AtbBit.Strike);
		wgObjSys.CrawObject(
			8,

			((wgObjBase wgObj, object Data) => {
				wgObjEnemy	_Obj = wgObj as wgObjEnemy;
				if(_Obj == null) return false;

				if(!_Obj.ChkAtb(wgObjCharacter.AtbBit.Strike)) return false;

				Vector3		Pos = _Obj.transform.position;
				// Strike needs the enemy within 40 units in x and the drone within 32 of the point
				// 32 above the enemy.
				if(Mathf.Abs(Pos.x - transform.position.x) < 40) {
					Pos = _Obj.transform.position;
					if(Mathf.Abs(Pos.y + 32 - transform.position.y) < 32) {
						SetAtb(wgObjCharacter.AtbBit.Strike);
						m_Player.m_WindowFace = BarPlayer.WindowType.FaceStare;
						return true;
					}
				}
				return false;
			}), null
		);
	}

	public void StartChatch(float Time)
	{
		m_CatchTime    = 0;
		m_CatchTimeMax = Time;
		Step0Set(4);
	}
	public void StartChatchUp()
	{
		Step0Set(5);
	}

	/// <summary>
	/// Returns true when damage should be refused: the player is dead, the drone is already in
	/// damage, the countdown is running, or a bomb has set Shot.
	/// </summary>
	public bool ChkMuteki()
	{
		if(m_Player.ChkFlag(wgObjPlayer.Flag.Dead)) {
			return true;
		}
		if(Step0() == 6) {
			return true;
		}
		if(m_MutekiTimer > 0) {
			return true;
		}

		if(ChkAtb(wgObjCharacter.AtbBit.Shot)) {
			return true;
		}

		return false;
	}

	public bool AddDamage(bool Fire)
	{
		if(ChkMuteki()) return false;

		m_Player.m_Combo = 0;

		AnmSet(6);
		Step0Set(6);

		return true;
	}

	public bool ChkDamage()
	{
		if(Step0() == 6) return true;
		return false;
	}

	public void StartLasso()
	{
		Step0Set(7);
	}
	public void IncLasso()
	{
		Step1Set(1);
	}
	public bool ChkLasso()
	{
		if(Step0() == 7) return true;
		return false;
	}
	public bool ChkGoLasso()
	{
		// True in every state except the shot state.
		if(Step0() != 2) return true;
		return false;
	}

	public void PlReset()
	{
		gameObject.SetActive(true);

		// Restarts hovering 32 above the player.
		m_TgtPos.x = m_Player.transform.position.x;
		m_TgtPos.y = m_Player.transform.position.y + 32;

		Step0Set(1);
	}

	public void PlGameOver()
	{
		gameObject.SetActive(false);
		// State 10 does nothing, so the drone stays hidden until PlReset.
		Step0Set(10);
	}

	public void GoBomb()
	{
		SetAtb(wgObjCharacter.AtbBit.Shot);
		Step0Set(9);
	}
}
