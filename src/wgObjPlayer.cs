/*
 * Runs one player character each frame. _PriStep reads pad input (or records or replays it in the
 * title demo), then updates the lasso tap counter, the shot cooldown and the look-out marker.
 * _Step applies last frame's Judge movement and clears the per-frame flags. It then drains the
 * gatling gauge and dispatches on m_Step0 through a table of 19 Step methods. Those methods call
 * Chk* helpers that test input and switch state through Step0Set; firing goes through the static
 * StepShotSub, which works on a ShotWork passed by ref. _PostStep counts down the Muteki timers,
 * sets sprite flash attributes and pushes gun and face state to the HUD bar for m_PlIndex.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class wgObjPlayer : wgObjCharacter
{
	/// <summary>
	/// State bits held in m_Flag. Judge, JudgeHold, MoveCursor and DynamiteCursor are cleared at
	/// the start of every _Step, so a state must set them again each frame. Bomb is cleared in
	/// _PostStep. Dynamite and Dead stay set until code resets them.
	/// </summary>
	[Flags]
	public enum Flag
	{
		Muteki = 0x1,
		Dynamite = 0x4,
		Judge = 0x8,
		JudgeHold = 0x10,
		MoveCursor = 0x20,
		DynamiteCursor = 0x40,
		Dead = 0x80,
		BulletCatch = 0x100,
		Bomb = 0x200
	}

	public enum GunType
	{
		Normal,
		SGun,
		MGun,
		GGun,
		LGun,
		PGun,
		VGun,
		CPUGun
	}

	/// <summary>
	/// Shot state kept between frames and passed by ref to the static StepShotSub, so that routine
	/// can update it for whichever player owns it.
	/// </summary>
	public struct ShotWork
	{
		public Vector3 m_LGunTgt;

		public float m_LGunTimerA;

		public float m_LGunTimerB;

		/// <summary>
		/// Frames left before the next shot may fire; StepShotSub sets it per gun and _PriStep
		/// decrements it.
		/// </summary>
		public int m_ShotTimer;

		public int m_ShotCount;

		/// <summary>
		/// Burst counter for MGun and LGun; StepShot keeps firing while it is nonzero, even after
		/// the button is released.
		/// </summary>
		public int m_MGunCount;

		public int m_Combo;
	}

	private enum ShotRapid
	{
		NormalGun = 7,
		ShotGun = 17,
		GrenadeGun = 25,
		MachineGun = 4,
		LaserGun = 4,
		PopGun = 7,
		VulcanGun = 7
	}

	public float m_Weight = 1f;

	public GameMain.ChrIndex m_ChrIndex;

	public wgObjCursor m_ObjCurosr;

	public wgObjGatling m_ObjGatling;

	public MeshRenderer m_LookOutMeshRendere;

	public wgObjPlShotLGun m_LGun;

	/// <summary>
	/// Selects the pad input, replay slot, PlayerInfo record and HUD bar for this player.
	/// </summary>
	public int m_PlIndex;

	[NonSerialized]
	public ShotWork m_ShotWork = default(ShotWork);

	/// <summary>
	/// StepShot zeroes this at the start of each frame and restores it only if the shot continues,
	/// so leaving the shot state leaves it at 0.
	/// </summary>
	[HideInInspector]
	public int m_Combo;

	/// <summary>
	/// Offset added to the position in _Step when the previous frame set Judge without JudgeHold.
	/// </summary>
	[HideInInspector]
	public Vector3 m_JudgeSpd;

	/// <summary>
	/// Copied from the position each _PostStep while not Dead, so during death and restart it keeps
	/// the last living position.
	/// </summary>
	[HideInInspector]
	public Vector3 m_TgtPosFormEn;

	private Flag m_Flag;

	[NonSerialized]
	public BarPlayer.WindowType m_WindowFace;

	private int m_SmileTimer;

	/// <summary>
	/// Set to 160 on landing after a restart; while positive, ChkMuteki returns true and the sprite
	/// blinks.
	/// </summary>
	private int m_BrinkMutekiTimer;

	/// <summary>
	/// Raised by SetMutekiTimer and counted down in _PostStep.
	/// </summary>
	private int m_MutekiTimer;

	private const int DBrinkMutekiTime = 160;

	private float m_Timer;

	private float m_LGunTimerA;

	private float m_LGunTimerB;

	private const int LassoRapidTime = 14;

	private const int LassoStartCount = 4;

	/// <summary>
	/// Frames left in the tap window; each PadTrg(16) refills it to 14 in LassoDrive.
	/// </summary>
	protected int m_LassoTime;

	/// <summary>
	/// Taps counted inside the window; ChkLasso starts the lasso once it reaches 4.
	/// </summary>
	protected int m_LassoCount;

	/// <summary>
	/// Countdown set to 32 by LookOut; the look-out renderer is shown while it is positive.
	/// </summary>
	private int m_LookUptTime;

	private int m_ShibireCount;

	private const int DLookUptTime = 32;

	private bool m_isLookStep;

	/// <summary>
	/// Input bit masks for this frame, held down (Lev) and newly pressed (Trg); PadLev and PadTrg
	/// test them.
	/// </summary>
	private int m_PadLev;

	private int m_PadTrg;

	public override void _Init()
	{
		base._Init();
		// Puts the cursor at the player's x so aiming starts from the player.
		if ((bool)m_ObjCurosr)
		{
			m_ObjCurosr.transform.SetPosX(this.transform.position.x);
		}
	}

	public override void _PriStep()
	{
		base._PriStep();
		// Input is zero unless the pad is active, so states see no presses during inactive
		// periods.
		m_PadLev = 0;
		m_PadTrg = 0;
		if (GameMain.ChkPadActive())
		{
			m_PadLev = wgObjSys.GetPadLev(m_PlIndex);
			m_PadTrg = wgObjSys.GetPadTrg(m_PlIndex);
		}
		// In the title demo, live input is written to the replay when recording; otherwise it is
		// replaced by the recorded keys.
		if (GameMain.isTitleDemo)
		{
			if (GameMain.isReplayRecMode)
			{
				GameMain._GameMain.WriteReplayKey(m_PlIndex, m_PadLev, m_PadTrg);
			}
			else
			{
				m_PadLev = GameMain._GameMain.ReadReplayKeyLev(m_PlIndex);
				m_PadTrg = GameMain._GameMain.ReadReplayKeyTrg(m_PlIndex);
			}
		}
		// Reset every frame; step methods may change it to FaceStare or FaceSmile, and DriveWindow
		// reads it in _PostStep.
		m_WindowFace = BarPlayer.WindowType.FaceNormal;
		// Runs before the step dispatch so ChkLasso and StepLasso see this frame's tap count.
		LassoDrive();
		if (m_ShotWork.m_ShotTimer > 0)
		{
			m_ShotWork.m_ShotTimer--;
		}
		LookDrive();
	}

	public override void _Step()
	{
		// Index order must match the Step0Set values used across the class: 1 is normal, 5 shot, 9
		// StepShibire, 14 restart, 16 start, and so on.
		StepDelegate[] array = new StepDelegate[19] { StepInit, StepNormal, StepRolling, StepJump, StepJump2, StepShot, StepLasso, StepBomber, StepStrike, StepShibire,
			StepGetDynamite, StepThrowDynamite, StepClear, StepDead, StepRestart, StepGameOver, StepStart, StepEnding, StepJmpAttack };
		// Judge set during the previous frame's step is consumed here, so the movement lags one
		// frame; JudgeHold cancels only the movement, not the border clip.
		if (ChkFlag(Flag.Judge))
		{
			if (!ChkFlag(Flag.JudgeHold))
			{
				this.transform.position += m_JudgeSpd;
			}
			ClipBorderX();
		}
		// These per-frame bits are cleared before dispatch, so only the current state can re-set
		// them. FlashStrike sets Strike again when an enemy is in range.
		ResetFlag(Flag.Judge);
		ResetFlag(Flag.JudgeHold);
		ResetFlag(Flag.MoveCursor);
		ResetAtb(AtbBit.Strike);
		ResetFlag(Flag.DynamiteCursor);
		// The gauge drains by 1/896 per frame, so a full gauge of 1.0 ends gatling mode after 896
		// frames. The burst counter is held at 0 during that time.
		if (PlayerInfo().isGatlingMode)
		{
			m_ShotWork.m_MGunCount = 0;
			PlayerInfo().m_GatlingVal -= 0.0011160715f;
			if (PlayerInfo().m_GatlingVal <= 0f)
			{
				PlayerInfo().isGatlingMode = false;
			}
		}
		Step0TblJump(array);
	}

	public override void _PostStep()
	{
		// Clearing Bomb every frame means it blocks ChkBomb only within the frame it was set.
		ResetFlag(Flag.Bomb);
		if (m_MutekiTimer > 0)
		{
			m_MutekiTimer--;
		}
		if (m_BrinkMutekiTimer > 0)
		{
			m_BrinkMutekiTimer--;
		}
		if (!ChkFlag(Flag.Dead))
		{
			m_TgtPosFormEn = this.transform.position;
		}
		if ((bool)m_SpriteRenderer)
		{
			// Visible when bit 1 of the blink countdown is clear, which gives two frames shown and
			// two hidden; at 0 the sprite stays visible.
			m_SpriteRenderer.enabled = m_BrinkMutekiTimer < 0 || (m_BrinkMutekiTimer & 2) == 0;
			// Base palette attribute is color×2. While striking, on frames with SystemTimer bit 1
			// clear, 4 or 2 is added and the result is masked to 0–7. Example: color 3 gives 6,
			// plus 4 makes 10, masked to 2.
			m_SpriteRenderer.m_Atb = PlayerInfo().m_Color * 2;
			if (ChkAtb(AtbBit.Strike) && (GameMain.SystemTimer & 2) == 0)
			{
				m_SpriteRenderer.m_Atb += (((GameMain.SystemTimer & 4) != 0) ? 4 : 2);
				m_SpriteRenderer.m_Atb &= 7;
			}
			// Step0 9 is StepShibire's slot; the flash is on when either bit 1 or bit 2 of
			// SystemTimer is set, which is 6 frames of every 8.
			if (m_Step0 == 9 && (GameMain.SystemTimer & 6) != 0)
			{
				m_ShibireFlash = 1f;
			}
			else
			{
				m_ShibireFlash = 0f;
			}
			if (PlayerInfo().isGatlingMode)
			{
				// Pulses between 0.25 and 0.75 with a 32-frame period while gatling mode is
				// active.
				m_DyingFlash = Mathf.Sin(Mathf.PI * 2f * ((float)(GameMain.SystemTimer & 0x1F) / 32f)) * 0.25f + 0.5f;
			}
			else
			{
				m_DyingFlash = 0f;
			}
		}
		DriveWindow();
		base._PostStep();
	}

	/// <summary>
	/// First state after init: picks the ending entry (17), game over with Dead already set, or the
	/// start drop-in (16).
	/// </summary>
	private void StepInit()
	{
		AnmSet(0);
		if (GameMain.m_isEnding)
		{
			Step0Set(17);
		}
		else if (PlayerInfo().isGameOver)
		{
			SetFlag(Flag.Dead);
			GoGameOver();
		}
		else
		{
			Step0Set(16);
		}
	}

	private void StepNormal()
	{
		SetFlag(Flag.MoveCursor);
		SetFlag(Flag.Judge);
		FlashStrike();
		// Checks run in priority order; each one that fires switches state and returns true, which
		// stops the chain. Bomb therefore beats dynamite, lasso, strike, shot and jump.
		if (!ChkBomb() && !ChkDynamite() && !ChkLasso() && !ChkStrike() && !ChkShot() && !ChkJump())
		{
			// Checked only when no input acted this frame; sends the player to StepClear.
			if (GameMain._GameMain.m_GutsFlag)
			{
				Step0Set(12);
				return;
			}
			YGround();
			// Sub-state 0 idles, 2 walks with DFlagHRev set (bit 1 held) and 3 walks with it
			// cleared (bit 2 held). Pressing the other direction switches directly between them.
			switch (m_Step1)
			{
			case 0:
				AnmSetChk((!ChkAtb(AtbBit.Strike)) ? 1 : 2);
				if (PadLev(1))
				{
					Step1Set(2);
				}
				else if (PadLev(2))
				{
					Step1Set(3);
				}
				break;
			case 2:
				DFlagHRev = true;
				AnmSetChk(3);
				if (!PadLev(1))
				{
					Step1Set(0);
				}
				else if (PadLev(2))
				{
					Step1Set(3);
				}
				else
				{
					XCalcMuki(m_Spd.x);
				}
				break;
			case 3:
				DFlagHRev = false;
				AnmSetChk(3);
				if (!PadLev(2))
				{
					Step1Set(0);
				}
				else if (PadLev(1))
				{
					Step1Set(2);
				}
				else
				{
					XCalcMuki(m_Spd.x);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Roll: choose facing, crouch animation, an airborne arc with horizontal movement, then a
	/// landing and recovery; ChkBomb can cut into the landing.
	/// </summary>
	protected virtual void StepRolling()
	{
		LookClear();
		switch (m_Step1)
		{
		case 0:
			if (PadLev(3))
			{
				Muki2Pad();
			}
			else
			{
				// Without a direction held, DFlagHRev is set when the player is right of the
				// cursor, the same rule Muki2Cur uses.
				DFlagHRev = this.transform.position.x > m_ObjCurosr.transform.position.x;
			}
			Step1Inc();
			break;
		case 1:
			YGround();
			SetFlag(Flag.Judge);
			AnmSetChk(4);
			if (AnmSync())
			{
				Step1Inc();
			}
			break;
		case 2:
			AnmSetChk(5);
			// YCalcJump returns true on landing; until then the roll also moves sideways.
			if (YCalcJump(m_Acc.y))
			{
				Step1Inc();
			}
			else
			{
				XCalcMuki(m_Spd.x);
			}
			break;
		case 3:
			YGround();
			if (!ChkBomb())
			{
				AnmSetChk(6);
				XCalcMuki(m_Spd.x);
				if (AnmSync())
				{
					Step1Inc();
				}
			}
			break;
		case 4:
			YGround();
			SetFlag(Flag.Judge);
			if (!ChkBomb())
			{
				AnmSetChk(7);
				if (AnmSync())
				{
					GoNormal();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Jump in place (sub-states 1–3) or, with direction bit 1 or 2 held at start, a moving jump
	/// (4–6) that calls XCalcMuki in the air.
	/// </summary>
	private void StepJump()
	{
		LookClear();
		RefreshDynamiteCursor();
		switch (m_Step1)
		{
		case 0:
			if (PadLev(3))
			{
				Step1Set(4);
				Muki2Pad();
			}
			else
			{
				Step1Inc();
			}
			break;
		case 1:
			YGround();
			SetFlag(Flag.Judge);
			AnmSetChk(8);
			if (AnmSync())
			{
				Step1Inc();
			}
			break;
		case 2:
			// Jump attack and double jump are tested only in the airborne sub-states 2 and 5.
			if (!ChkJmpAtack() && !ChkDblJump())
			{
				AnmSetChk(9);
				if (YCalcJump(m_Acc.y))
				{
					Step1Inc();
				}
			}
			break;
		case 3:
			YGround();
			SetFlag(Flag.Judge);
			if (!ChkBomb())
			{
				AnmSetChk(10);
				if (AnmSync())
				{
					GoNormal();
				}
			}
			break;
		case 4:
			YGround();
			AnmSetChk(12);
			if (AnmSync())
			{
				Step1Inc();
			}
			break;
		case 5:
			if (!ChkJmpAtack() && !ChkDblJump())
			{
				AnmSetChk(13);
				XCalcMuki(m_Spd.x);
				if (YCalcJump(m_Acc.y))
				{
					Step1Inc();
				}
			}
			break;
		case 6:
			YGround();
			SetFlag(Flag.Judge);
			if (!ChkBomb())
			{
				AnmSetChk(14);
				if (AnmSync())
				{
					GoNormal();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Second jump entered from StepJump through ChkDblJump. Its airborne and take-off sub-states
	/// test only ChkJmpAtack, so no further jump can chain from here.
	/// </summary>
	public virtual void StepJump2()
	{
		LookClear();
		RefreshDynamiteCursor();
		switch (m_Step1)
		{
		case 0:
			if (PadLev(3))
			{
				Step1Set(4);
				Muki2Pad();
			}
			else
			{
				Step1Inc();
			}
			break;
		case 1:
			if (!ChkJmpAtack())
			{
				AnmSetChk(16);
				if (AnmSync())
				{
					Step1Inc();
				}
			}
			break;
		case 2:
			if (!ChkJmpAtack())
			{
				AnmSetChk(17);
				if (YCalcJump(m_Acc.y))
				{
					Step1Inc();
				}
			}
			break;
		case 3:
			YGround();
			if (!ChkBomb())
			{
				AnmSetChk(18);
				if (AnmSync())
				{
					GoNormal();
				}
			}
			break;
		case 4:
			if (!ChkJmpAtack())
			{
				AnmSetChk(20);
				if (AnmSync())
				{
					Step1Inc();
				}
			}
			break;
		case 5:
			if (!ChkJmpAtack())
			{
				AnmSetChk(21);
				XCalcMuki(m_Spd.x);
				if (YCalcJump(m_Acc.y))
				{
					Step1Inc();
				}
			}
			break;
		case 6:
			YGround();
			SetFlag(Flag.Judge);
			if (!ChkBomb())
			{
				AnmSetChk(22);
				if (AnmSync())
				{
					GoNormal();
				}
			}
			break;
		}
	}

	protected virtual void StepShot()
	{
		// Combo is saved and zeroed; it is restored just before StepShotSub runs, so any state
		// change below leaves it at 0.
		int combo = m_Combo;
		m_Combo = 0;
		SetFlag(Flag.MoveCursor);
		SetFlag(Flag.Judge);
		FlashStrike();
		if (!ChkBomb() && !ChkRolling() && !ChkLasso() && !ChkStrike() && !ChkJump())
		{
			// Releasing the button ends shooting only once an MGun/LGun burst has run out, so
			// bursts always complete.
			if (!PadLev(16) && m_ShotWork.m_MGunCount == 0)
			{
				GoNormal();
				return;
			}
			YGround();
			// Muzzle point is 32 above the player's position, or 40 for Clint.
			Vector3 vector = this.transform.position + new Vector3(0f, 32f, 0f);
			if ((PlayerInfo()).m_ChrIndex == GameMain.ChrIndex.Clint)
			{
				vector += new Vector3(0f, 8f, 0f);
			}
			Vector3 vector2 = this.transform.position - m_ObjCurosr.transform.position;
			if (PlayerInfo().m_GunType == GunType.LGun)
			{
				vector2 = this.transform.position - m_ShotWork.m_LGunTgt;
			}
			// The int cast ignores horizontal offsets under one unit, leaving facing unchanged. A
			// positive offset means the target is to the left.
			if ((int)vector2.x > 0)
			{
				DFlagHRev = true;
			}
			if ((int)vector2.x < 0)
			{
				DFlagHRev = false;
			}
			int num = 32;
			// Aim animation is chosen by vertical then horizontal offset from player to target.
			// Example: offset (-70, -120) gives 40 (y below -112), then +2 (|x| over 64) for 42;
			// firing shows 42+16.
			num = ((!(vector2.y < -144f)) ? ((!(vector2.y < -112f)) ? ((!(vector2.y < -80f)) ? num : 36) : 40) : 44);
			vector2.x = Mathf.Abs(vector2.x);
			num = ((!(vector2.x > 96f)) ? ((!(vector2.x > 64f)) ? ((!(vector2.x > 32f)) ? num : (num + 1)) : (num + 2)) : (num + 3));
			m_Combo = combo;
			if (StepShotSub(num, 16, vector, this, this, m_ObjCurosr, ref m_ShotWork))
			{
				GoNormal();
			}
		}
	}

	/// <summary>
	/// Runs one shot frame for any object: _Object plays animations, spawns objects and owns the
	/// sub-state, while _ObjectPlayer supplies PlayerInfo and the LGun beam.
	/// </summary>
	public static bool StepShotSub(int _Anm, int _Anm_SohtOfs, Vector3 _ShPos, wgObjEffect _Object, wgObjPlayer _ObjectPlayer, wgObjCursor m_ObjCurosr, ref ShotWork sw)
	{
		// The LGun target chases the cursor at 1.75 units per call. Example: 10 units away, it
		// moves 1.75 five times, then snaps when the remaining 1.25 is below 1.75.
		Vector3 vector = m_ObjCurosr.transform.position - sw.m_LGunTgt;
		vector.z = 0f;
		if (vector.magnitude < 1.75f)
		{
			sw.m_LGunTgt = m_ObjCurosr.transform.position;
		}
		else
		{
			sw.m_LGunTgt += Vector3.Normalize(vector) * 1.75f;
		}
		Vector3 lGunTgt = sw.m_LGunTgt;
		// Both phases wrap into [0,1) by dropping their integer part; A cycles in about 196 calls
		// and B in about 323.
		sw.m_LGunTimerA += 0.0051f;
		sw.m_LGunTimerA -= (float)(int)sw.m_LGunTimerA;
		sw.m_LGunTimerB += 0.0031f;
		sw.m_LGunTimerB -= (float)(int)sw.m_LGunTimerB;
		// Adds an 8-unit wobble: x follows the cosine of A, and y the sine of A shifted by a sine
		// of B.
		float num = sw.m_LGunTimerA * Mathf.PI * 2f;
		float num2 = num + Mathf.Sin(sw.m_LGunTimerB * Mathf.PI * 2f);
		lGunTgt.x += Mathf.Cos(num) * 8f;
		lGunTgt.y += Mathf.Sin(num2) * 8f;
		// The beam fires on every call regardless of m_ShotTimer or sub-state, aimed at the
		// wobbling target.
		if (_ObjectPlayer.PlayerInfo().m_GunType == GunType.LGun && !_ObjectPlayer.PlayerInfo().isGatlingMode)
		{
			_ObjectPlayer.m_LGun.Fire(_ObjectPlayer, _ShPos, lGunTgt);
		}
		// Sub-state 0 resets target and combo on entry, 1 waits for the timer and fires, and 2
		// waits for the fire animation, then returns to 1.
		int num3 = _Object.Step1();
		switch (num3)
		{
		case 0:
			sw.m_LGunTgt = m_ObjCurosr.transform.position;
			sw.m_Combo = 0;
			_Object.Step1Inc();
			break;
		case 1:
		{
			_Object.AnmSetChk(_Anm);
			// Holds the aiming frame until the cooldown reaches 0, then switches to the firing
			// frame.
			if (sw.m_ShotTimer > 0)
			{
				break;
			}
			_Object.AnmSetChk(_Anm + _Anm_SohtOfs);
			GameObject gameObject = null;
			// Gatling mode fires ObjPlShotVGun every 7 frames, uses no bullets and keeps the LGun
			// target on the cursor.
			if (_ObjectPlayer.PlayerInfo().isGatlingMode)
			{
				sw.m_ShotTimer = 7;
				sw.m_LGunTgt = m_ObjCurosr.transform.position;
				gameObject = _Object.ObjGen("ObjPlShotVGun", _ShPos);
			}
			else
			{
				switch (_ObjectPlayer.PlayerInfo().m_GunType)
				{
				case GunType.SGun:
					sw.m_ShotTimer = 17;
					gameObject = _Object.ObjGen("ObjPlShotSGun", _ShPos);
					_ObjectPlayer.PlayerInfo().m_Bullet--;
					break;
				case GunType.GGun:
					sw.m_ShotTimer = 25;
					gameObject = _Object.ObjGen("ObjPlShotGGun", _ShPos);
					_ObjectPlayer.PlayerInfo().m_Bullet--;
					break;
				case GunType.MGun:
					// The counter goes from 0 to 3 and charges one bullet, then counts 3, 2, 1, 0
					// at no cost, so one bullet covers four shots. Example: 50 bullets give 200
					// MGun shots.
					if (sw.m_MGunCount == 0)
					{
						sw.m_MGunCount = 3;
						_ObjectPlayer.PlayerInfo().m_Bullet -= 1;
					}
					else
					{
						sw.m_MGunCount--;
					}
					sw.m_ShotTimer = 4;
					gameObject = _Object.ObjGen("ObjPlShotMGun", _ShPos);
					break;
				// No shot object is spawned, so gameObject stays null; the beam above is the
				// visible fire. Bullets are charged the same way as MGun.
				case GunType.LGun:
					sw.m_ShotTimer = 4;
					if (sw.m_MGunCount == 0)
					{
						sw.m_MGunCount = 3;
						_ObjectPlayer.PlayerInfo().m_Bullet -= 1;
					}
					else
					{
						sw.m_MGunCount--;
					}
					break;
				case GunType.PGun:
					sw.m_ShotTimer = 7;
					gameObject = _Object.ObjGen("ObjPlShotPGun", _ShPos);
					_ObjectPlayer.PlayerInfo().m_Bullet--;
					break;
				default:
					sw.m_ShotTimer = 7;
					gameObject = _Object.ObjGen("ObjPlShotNormal", _ShPos);
					break;
				}
			}
			if ((bool)gameObject)
			{
				wgObjPlShot component = gameObject.GetComponent<wgObjPlShot>();
				component.SetTarget(m_ObjCurosr.transform.position);
				// The shot sprite is flipped on every other shot, by the parity of the shot count.
				component.DFlagHRev = (sw.m_ShotCount & 1) != 0;
				component.m_Player = _ObjectPlayer;
			}
			// The ObjEffYakyou effect is skipped for LGun and PGun outside gatling mode; in
			// gatling mode it is given SGun as the type.
			if (_ObjectPlayer.PlayerInfo().m_GunType != GunType.LGun && _ObjectPlayer.PlayerInfo().m_GunType != GunType.PGun || _ObjectPlayer.PlayerInfo().isGatlingMode)
			{
				GameObject gameObject2 = _Object.ObjGen("ObjEffYakyou", _ShPos);
				wgObjEffYakyou component2 = gameObject2.GetComponent<wgObjEffYakyou>();
				component2.SetTarget(m_ObjCurosr.transform.position, _ObjectPlayer.PlayerInfo().isGatlingMode ? GunType.SGun : _ObjectPlayer.PlayerInfo().m_GunType);
			}
			// When bullets run out the gun returns to Normal with 0 bullets, and SetGun also
			// clears the burst counter.
			if (_ObjectPlayer.PlayerInfo().m_Bullet <= 0)
			{
				_ObjectPlayer.SetGun(GunType.Normal, 0);
			}
			sw.m_ShotCount++;
			_Object.Step1Inc();
			break;
		}
		case 2:
			if (_Object.AnmSync())
			{
				_Object.Step1Set(1);
			}
			break;
		}
		return false;
	}

	protected virtual void StepLasso()
	{
		SetFlag(Flag.Judge);
		FlashStrike();
		if (!ChkBomb())
		{
			Muki2CurRev();
			YGround();
			switch (m_Step1)
			{
			case 0:
				AnmSetChk(24);
				// Sub-state 0 advances when the animation ends or tapping has stopped. Example:
				// the last tap at frame t sets the window to 14; it reaches 0 by t+14, and
				// LassoDrive clears the count on t+15.
				if (AnmSync() || m_LassoCount == 0)
				{
					Step1Inc();
				}
				break;
			case 1:
				SetFlag(Flag.MoveCursor);
				AnmSetChk(25);
				m_WindowFace = BarPlayer.WindowType.FaceStare;
				if (m_LassoCount == 0)
				{
					Step1Inc();
				}
				break;
			case 2:
			{
				SetMutekiTimer();
				AnmSetChk(26);
				// Anm3 marks the animation's release frame; it is cleared at once so only one
				// spawn happens per mark.
				if (ChkAtb(AtbBit.Anm3))
				{
					ResetAtb(AtbBit.Anm3);
					GameObject gameObject = ObjGen("ObjPlShotLasso", this.transform.position + new Vector3(0f, 32f, 0f));
					wgObjPlShotLasso component = gameObject.GetComponent<wgObjPlShotLasso>();
					component.SetTarget(m_ObjCurosr.GetComponent<wgObjCursor>().transform.position);
					component.m_Player = this;
					// Dolis throws three lassos: one at the cursor and two offset 48 units to each
					// side.
					if (m_ChrIndex == GameMain.ChrIndex.Dolis)
					{
						gameObject = ObjGen("ObjPlShotLasso", this.transform.position + new Vector3(0f, 32f, 0f));
						component = gameObject.GetComponent<wgObjPlShotLasso>();
						component.SetTarget(m_ObjCurosr.GetComponent<wgObjCursor>().transform.position + new Vector3(-48f, 0f, 0f));
						component.m_Player = this;
						gameObject = ObjGen("ObjPlShotLasso", this.transform.position + new Vector3(0f, 32f, 0f));
						component = gameObject.GetComponent<wgObjPlShotLasso>();
						component.SetTarget(m_ObjCurosr.GetComponent<wgObjCursor>().transform.position + new Vector3(48f, 0f, 0f));
						component.m_Player = this;
					}
				}
				if (AnmSync())
				{
					// The count is cleared so ChkLasso in the normal state doesn't start another
					// lasso at once. Muki2Cur undoes the reversed facing set by Muki2CurRev.
					ClearLasso();
					Muki2Cur();
					GoNormal();
				}
				break;
			}
			}
		}
	}

	private void StepBomber()
	{
		// Re-arming Muteki every frame keeps the player protected for the whole animation and 16
		// frames after.
		SetMutekiTimer();
		LookClear();
		SetFlag(Flag.Judge);
		// JudgeHold stops m_JudgeSpd from moving the player while the bomber plays.
		SetFlag(Flag.JudgeHold);
		YGround();
		if (m_Step1 == 0)
		{
			// The animation is set only once, on the first frame, by moving m_Step1 forward
			// directly.
			AnmSet(28);
			m_Step1++;
		}
		m_WindowFace = BarPlayer.WindowType.FaceSmile;
		if (ChkAtb(AtbBit.Anm3))
		{
			ResetAtb(AtbBit.Anm3);
			GameObject gameObject = ObjGen("ObjPlShotBomber", this.transform.position);
			wgObjPlShotBomber component = gameObject.GetComponent<wgObjPlShotBomber>();
			component.m_Player = this;
		}
		if (AnmSync())
		{
			GoNormal();
		}
	}

	private void StepStrike()
	{
		SetMutekiTimer();
		m_WindowFace = BarPlayer.WindowType.FaceStare;
		LookClear();
		SetFlag(Flag.Judge);
		YGround();
		if (m_Step1 == 0)
		{
			AnmSet(69);
			m_Step1++;
		}
		// Hits are checked on every frame the animation marks with Attack, not just once.
		if (ChkAtb(AtbBit.Attack))
		{
			StrikeHit(this);
		}
		if (AnmSync())
		{
			GoNormal();
		}
	}

	public void StrikeHit(wgObjCharacter Obj)
	{
		Rect atkRect = Obj.m_AtkRect;
		Vector3 position = Obj.transform.position;
		// m_AtkRect is relative to Obj; each axis is mirrored by Obj's flip flag, then shifted to
		// world space. Example: x 20 with HRev at position 100 gives 80.
		atkRect.x = (Obj.DFlagHRev ? (0f - atkRect.x) : atkRect.x) + position.x;
		atkRect.y = (Obj.DFlagVRev ? (0f - atkRect.y) : atkRect.y) + position.y;
		// The callback returns false for every object, and only enemies carrying the Strike
		// attribute are tested.
		wgObjSys.CrawObject(8, delegate(wgObjBase wgObj, object Data)
		{
			wgObjEnemy enemy = wgObj as wgObjEnemy;
			if (enemy == null)
			{
				return false;
			}
			if (!enemy.ChkAtb(AtbBit.Strike))
			{
				return false;
			}
			if (enemy.ChkDefRect(atkRect, float.MaxValue))
			{
				Vector3 vector = m_AtkRect.position;
				if (DFlagHRev)
				{
					vector.x = 0f - vector.x;
				}
				vector += Obj.transform.position;
				vector.z += 3f;
				GameObject gameObject = ObjGen("ObjEffOld", vector);
				wgObjEffOld component = gameObject.GetComponent<wgObjEffOld>();
				component.SetPram(null, 50, 72, 0, 0, 0);
				// Each hit takes 1 off the game timer, scores 1 for this player and sends the
				// enemy into its strike response.
				GameMain.DecGameTimer(1f, true);
				enemy.AddScore(this, 1);
				enemy.GoStrike(this);
			}
			return false;
		});
	}

	/// <summary>
	/// Sub-states 0 and 1 set the animation and fall to the ground, 2 resets the counter, and 3
	/// waits on the ground for the counter to exceed 160.
	/// </summary>
	private void StepShibire()
	{
		int num = m_Step1;
		switch (num)
		{
		case 0:
		{
			float y = m_Spd.y;
			AnmSetChk(73);
			if (m_Step1 == 1)
			{
				m_Spd.y = y;
			}
			Step1Inc();
			break;
		}
		case 1:
			if (YCalcJump(m_Acc.y))
			{
				Step1Inc();
			}
			break;
		case 2:
			AnmSetChk(74);
			m_ShibireCount = 0;
			Step1Inc();
			break;
		case 3:
			YGround();
			SetFlag(Flag.Judge);
			if (!ChkBomb())
			{
				m_ShibireCount++;
				// Any newly pressed bit in the 159 mask adds 6 on top of the per-frame 1. Example:
				// with no presses it takes 161 frames; pressing every frame gives 7 per frame and
				// 23 frames.
				if (PadTrg(159))
				{
					m_ShibireCount += 6;
					if (AnmSync())
					{
						AnmSet(75);
					}
				}
				if (m_ShibireCount > DBrinkMutekiTime)
				{
					ClearLasso();
					GoNormal();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Pickup pose with Muteki and a fixed position; returns to normal when the animation ends.
	/// </summary>
	private void StepGetDynamite()
	{
		YGround();
		SetMutekiTimer();
		LookClear();
		SetFlag(Flag.Judge);
		AnmSetChk(70);
		if (AnmSync())
		{
			ClearLasso();
			GoNormal();
		}
	}

	private void StepThrowDynamite()
	{
		YGround();
		SetMutekiTimer();
		LookClear();
		SetFlag(Flag.Judge);
		switch (m_Step1)
		{
		case 0:
			AnmSetChk(71);
			Muki2CurRev();
			// The dynamite is spawned on the animation's Anm3 mark, aimed at the cursor, and
			// Dynamite is no longer held.
			if (ChkAtb(AtbBit.Anm3))
			{
				ResetAtb(AtbBit.Anm3);
				GameObject gameObject = ObjGen("ObjPlShotDynamite", this.transform.position + new Vector3(0f, 32f, 0f));
				wgObjPlShotDynamite component = gameObject.GetComponent<wgObjPlShotDynamite>();
				component.SetTarget(m_ObjCurosr.GetComponent<wgObjCursor>().transform.position);
				component.m_Player = this;
				Step1Inc();
			}
			break;
		case 1:
			if (!ChkBomb() && AnmSync())
			{
				ClearLasso();
				Muki2Cur();
				GoNormal();
			}
			break;
		}
	}

	/// <summary>
	/// Final pose; no transition out of this state is made here.
	/// </summary>
	private void StepClear()
	{
		LookClear();
		YGround();
		AnmSetChk(72);
	}

	private void StepDead()
	{
		LookClear();
		switch (m_Step1)
		{
		case 0:
			// AddDamage(true) sets Fire, which picks animation 68 for the first arc; Fire is
			// cleared on landing.
			AnmSetChk((!ChkAtb(AtbBit.Fire)) ? 64 : 68);
			if (YCalcJump(m_Acc.y))
			{
				ResetAtb(AtbBit.Fire);
				Step1Inc();
			}
			break;
		case 1:
			AnmSetChk(65);
			if (YCalcJump(m_Acc.y))
			{
				Step1Inc();
			}
			break;
		case 2:
			YGround();
			AnmSetChk(66);
			if (AnmSync())
			{
				// Any death clears the no-miss flag before GoRestart decides between restart and
				// game over.
				GameMain.m_isNoMiss = false;
				GoRestart();
			}
			break;
		}
	}

	private void StepRestart()
	{
		LookClear();
		switch (m_Step1)
		{
		case 0:
			// Drops in from 250 above the current height with zero vertical speed. Dead stays set
			// during the fall, so ChkMuteki is true and AddScore is ignored until landing.
			this.transform.AddPosY(250f);
			if (m_ChrIndex == GameMain.ChrIndex.Bullet)
			{
				((wgObjPlayerBullet)this).m_Drone.PlReset();
			}
			AnmSetChk(17);
			m_Spd.y = 0f;
			Step1Inc();
			break;
		case 1:
			if (YCalcJump(m_Acc.y))
			{
				Step1Inc();
			}
			break;
		case 2:
			YGround();
			AnmSetChk(18);
			if (AnmSync())
			{
				ResetFlag(Flag.Dead);
				// Landing starts the 160-frame blink, during which damage and lasso hits are
				// refused.
				m_BrinkMutekiTimer = 160;
				GoNormal();
			}
			break;
		}
	}

	/// <summary>
	/// Same drop-in as StepRestart with a different fall animation and no blink protection.
	/// </summary>
	private void StepEnding()
	{
		LookClear();
		switch (m_Step1)
		{
		case 0:
			this.transform.AddPosY(250f);
			if (m_ChrIndex == GameMain.ChrIndex.Bullet)
			{
				((wgObjPlayerBullet)this).m_Drone.PlReset();
			}
			AnmSetChk(19);
			m_Spd.y = 0f;
			Step1Inc();
			break;
		case 1:
			if (YCalcJump(m_Acc.y))
			{
				Step1Inc();
			}
			break;
		case 2:
			YGround();
			AnmSetChk(18);
			if (AnmSync())
			{
				ResetFlag(Flag.Dead);
				GoNormal();
			}
			break;
		}
	}

	private void StepGameOver()
	{
		LookClear();
		AnmSetChk(67);
		// Only in a multi-player game with shared stock left: a press of bit 16 spends one stock,
		// restarts this player's bar and drops them in through state 14.
		if (GameMain.m_StartPlayerNum > 1 && GameMain.m_TotalPlayerStock > 0 && PadTrg(16))
		{
			SoundManager.StartSound(16389);
			GameMain.m_TotalPlayerStock--;
			GameMain.GetBarBase().GetBarPlayer(m_PlIndex).StartJoinIn();
			PlayerInfo().isGameOver = false;
			PlayerInfo().InitRestart();
			if (m_ChrIndex == GameMain.ChrIndex.Bullet)
			{
				((wgObjPlayerBullet)this).m_Drone.PlReset();
			}
			Step0Set(14);
		}
	}

	private void StepStart()
	{
		LookClear();
		switch (m_Step1)
		{
		case 0:
			this.transform.SetPosY(StageRoot.Ground);
			this.transform.AddPosY(32f);
			// Placed at ground+32, facing away from centre and pushed outward. Example: a
			// character other than Dolis or Bullet at x -40 stays unreversed and moves to -150.
			DFlagHRev = this.transform.position.x > 0f;
			if (m_ChrIndex == GameMain.ChrIndex.Dolis)
			{
				this.transform.AddPosX((!DFlagHRev) ? (-192) : 192);
			}
			else if (m_ChrIndex == GameMain.ChrIndex.Bullet)
			{
				this.transform.AddPosX((!DFlagHRev) ? (-74) : 74);
			}
			else
			{
				this.transform.AddPosX((!DFlagHRev) ? (-110) : 110);
			}
			m_Timer = 0f;
			Step1Inc();
			break;
		case 1:
			m_Timer += 1f;
			// Waits 33 frames, since the check is strictly greater than 32.
			if (m_Timer > 32f)
			{
				Step1Inc();
			}
			break;
		case 2:
			AnmSetChk(76);
			if (YCalcJump(m_Acc.y))
			{
				Step1Inc();
			}
			else
			{
				// Borders are not clipped here, so the jump can start outside the visible area.
				XCalcMuki(m_Spd.x, false);
			}
			break;
		case 3:
			YGround();
			AnmSetChk(6);
			XCalcMuki(m_Spd.x, false);
			if (AnmSync())
			{
				Step1Inc();
			}
			break;
		case 4:
			YGround();
			AnmSetChk(7);
			if (AnmSync())
			{
				GoNormal();
			}
			break;
		}
	}

	/// <summary>
	/// Empty here; derived classes can override it for table slot 18.
	/// </summary>
	protected virtual void StepJmpAttack()
	{
	}

	protected void YGround()
	{
		this.transform.SetPosY(StageRoot.Ground);
	}

	/// <summary>
	/// Moves by Spd in the direction given by m_MFlagHRev, clipping to the screen unless BorderClip
	/// is false.
	/// </summary>
	protected void XCalcMuki(float Spd, bool BorderClip = true)
	{
		this.transform.AddPosX(((!m_MFlagHRev) ? 1f : (-1f)) * Spd);
		if (BorderClip)
		{
			ClipBorderX();
		}
	}

	/// <summary>
	/// Speed is updated before moving. Example: speed 4 with Acc -1 moves 3, 2, 1, 0 and then
	/// falls. It lands only while descending at or below the ground, so a jump started on the
	/// ground is not ended at once.
	/// </summary>
	protected bool YCalcJump(float Acc)
	{
		m_Spd.y += Acc;
		this.transform.AddPosY(m_Spd.y);
		if (m_Spd.y < 0f && this.transform.position.y <= StageRoot.Ground)
		{
			this.transform.SetPosY(StageRoot.Ground);
			return true;
		}
		return false;
	}

	protected void Muki2Pad()
	{
		// If both bits are held, bit 2 wins because it is tested last.
		if (PadLev(1))
		{
			DFlagHRev = true;
		}
		if (PadLev(2))
		{
			DFlagHRev = false;
		}
	}

	protected void Muki2Cur()
	{
		if (!m_ObjCurosr)
		{
			return;
		}
		Vector3 position = m_ObjCurosr.transform.position;
		// Positions are rounded before comparing, so an exact match leaves the facing unchanged; a
		// cursor to the left sets DFlagHRev.
		float num = Mathf.Round(position.x) - Mathf.Round(this.transform.position.x);
		if (num < 0f)
		{
			DFlagHRev = true;
		}
		if (num > 0f)
		{
			DFlagHRev = false;
		}
	}

	/// <summary>
	/// Opposite facing to Muki2Cur: a cursor to the left clears DFlagHRev.
	/// </summary>
	protected void Muki2CurRev()
	{
		if (!m_ObjCurosr)
		{
			return;
		}
		Vector3 position = m_ObjCurosr.transform.position;
		float num = Mathf.Round(position.x) - Mathf.Round(this.transform.position.x);
		if (num < 0f)
		{
			DFlagHRev = false;
		}
		if (num > 0f)
		{
			DFlagHRev = true;
		}
	}

	/// <summary>
	/// Keeps the player 8 units inside the sub camera's ScrW-wide view, testing the left edge
	/// first; returns true when it clamped.
	/// </summary>
	protected bool ClipBorderX()
	{
		Vector3 position = GameMain.GetSubCamera().transform.position;
		float num = position.x - GameMain.ScrW / 2;
		if (this.transform.position.x < num + 8f)
		{
			this.transform.SetPosX(num + 8f);
			return true;
		}
		Vector3 position2 = GameMain.GetSubCamera().transform.position;
		float num2 = position2.x + GameMain.ScrW / 2;
		if (this.transform.position.x > num2 - 8f)
		{
			this.transform.SetPosX(num2 - 8f);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Mirrors Dynamite into DynamiteCursor, which isDynamiteCursor exposes.
	/// </summary>
	protected void RefreshDynamiteCursor()
	{
		if (ChkFlag(Flag.Dynamite))
		{
			SetFlag(Flag.DynamiteCursor);
		}
		else
		{
			ResetFlag(Flag.DynamiteCursor);
		}
	}

	protected bool ChkDynamite()
	{
		RefreshDynamiteCursor();
		if (!PadTrg(16))
		{
			return false;
		}
		// While holding dynamite, a press throws it (state 11) instead of looking for a pickup.
		if (ChkFlag(Flag.Dynamite))
		{
			ResetFlag(Flag.Dynamite);
			Step0Set(11);
			return true;
		}
		float _Len = float.MaxValue;
		wgObjEnDynamite _Dynamite = null;
		// Finds the dynamite object nearest in x among those whose ChkDynamite is true.
		wgObjSys.CrawObject(16, delegate(wgObjBase wgObj, object Data)
		{
			wgObjEnDynamite dynamite = wgObj as wgObjEnDynamite;
			if (dynamite == null)
			{
				return false;
			}
			if (!dynamite.ChkDynamite())
			{
				return false;
			}
			float num = Mathf.Abs(dynamite.transform.position.x - this.transform.position.x);
			if (_Len > num)
			{
				_Len = num;
				_Dynamite = dynamite;
			}
			return false;
		});
		if ((bool)_Dynamite)
		{
			// Only a dynamite within 16 units is picked up; otherwise the press falls through to
			// the caller's later checks.
			if (_Len > 16f)
			{
				return false;
			}
			_Dynamite.Release();
			SetFlag(Flag.Dynamite);
			Step0Set(10);
			return true;
		}
		return false;
	}

	protected virtual void FlashStrike()
	{
		ResetAtb(AtbBit.Strike);
		wgObjSys.CrawObject(8, delegate(wgObjBase wgObj, object Data)
		{
			wgObjEnemy enemy = wgObj as wgObjEnemy;
			if (enemy == null)
			{
				return false;
			}
			if (!enemy.ChkAtb(AtbBit.Strike))
			{
				return false;
			}
			Vector3 position = enemy.transform.position;
			// The int cast counts a distance of 39.9 as 39, so it is within range.
			if ((int)Mathf.Abs(position.x - this.transform.position.x) < 40)
			{
				SetAtb(AtbBit.Strike);
				m_WindowFace = BarPlayer.WindowType.FaceStare;
				return true;
			}
			return false;
		});
	}

	protected void GoNormal()
	{
		Step0Set(1);
	}

	protected void GoStrike()
	{
		Step0Set(8);
	}

	/// <summary>
	/// Needs both an enemy in range (Strike set by FlashStrike this frame) and a new press of bit
	/// 16.
	/// </summary>
	protected virtual bool ChkStrike()
	{
		if (!ChkAtb(AtbBit.Strike))
		{
			return false;
		}
		if (!PadTrg(16))
		{
			return false;
		}
		GoStrike();
		return true;
	}

	protected void GoRolling()
	{
		Step0Set(2);
	}

	/// <summary>
	/// A new press of bit 128 while bit 16 is held; in StepShot this runs before ChkJump, so the
	/// same press rolls instead.
	/// </summary>
	protected bool ChkRolling()
	{
		if (!PadTrg(128))
		{
			return false;
		}
		if (!PadLev(16))
		{
			return false;
		}
		GoRolling();
		return true;
	}

	protected void GoJump()
	{
		Step0Set(3);
	}

	protected bool ChkJump()
	{
		if (!PadTrg(128))
		{
			return false;
		}
		GoJump();
		return true;
	}

	protected void GoDblJump()
	{
		Step0Set(4);
	}

	protected bool ChkDblJump()
	{
		if (!PadTrg(128))
		{
			return false;
		}
		GoDblJump();
		return true;
	}

	protected void GoJmpAtack()
	{
		Step0Set(18);
	}

	/// <summary>
	/// Only Dolis has a jump attack.
	/// </summary>
	protected bool ChkJmpAtack()
	{
		if (m_ChrIndex != GameMain.ChrIndex.Dolis)
		{
			return false;
		}
		if (!PadTrg(16))
		{
			return false;
		}
		GoJmpAtack();
		return true;
	}

	protected void GoShot()
	{
		Step0Set(5);
	}

	/// <summary>
	/// Held bit 16 starts shooting; it is checked after ChkLasso, so rapid taps can turn into a
	/// lasso.
	/// </summary>
	protected virtual bool ChkShot()
	{
		if (!PadLev(16))
		{
			return false;
		}
		GoShot();
		return true;
	}

	protected void GoLasso()
	{
		Step0Set(6);
	}

	protected bool ChkLasso()
	{
		if (m_LassoCount < 4)
		{
			return false;
		}
		// For Bullet, the lasso is held back while the drone's ChkGoLasso returns true.
		if (m_ChrIndex == GameMain.ChrIndex.Bullet && ((wgObjPlayerBullet)this).m_Drone.ChkGoLasso())
		{
			return false;
		}
		GoLasso();
		return true;
	}

	protected void LassoDrive()
	{
		// An expired window clears the count before this frame's press is added, so a tap after a
		// pause starts again from 1.
		if (m_LassoTime == 0)
		{
			m_LassoCount = 0;
		}
		else
		{
			m_LassoTime--;
		}
		if (PadTrg(16))
		{
			m_LassoTime = 14;
			// Counting stops once the count is over 100, so it peaks at 101.
			m_LassoCount += ((m_LassoCount > 100) ? 0 : 1);
		}
	}

	protected void GoBomb()
	{
		Step0Set(7);
		if (m_ChrIndex == GameMain.ChrIndex.Bullet)
		{
			((wgObjPlayerBullet)this).m_Drone.GoBomb();
		}
	}

	protected bool ChkBomb()
	{
		if (ChkFlag(Flag.Bomb))
		{
			return false;
		}
		if (!PadTrg(64))
		{
			return false;
		}
		// The bomber starts only when DecBomber succeeds.
		if (PlayerInfo().DecBomber())
		{
			GoBomb();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets a 32-frame display; the renderer is turned on at once only if m_isLookStep is true.
	/// </summary>
	public void LookOut()
	{
		if (!ChkFlag(Flag.Dead))
		{
			m_LookUptTime = 32;
			((Renderer)m_LookOutMeshRendere).enabled = m_isLookStep;
		}
	}

	public void LookClear()
	{
		m_isLookStep = false;
		m_LookUptTime = 0;
		if ((bool)m_LookOutMeshRendere)
		{
			((Renderer)m_LookOutMeshRendere).enabled = false;
		}
	}

	/// <summary>
	/// Called from _PriStep. States that call LookClear zero the countdown each frame, so the
	/// marker shows only in states that don't.
	/// </summary>
	public void LookDrive()
	{
		m_isLookStep = true;
		if (m_LookUptTime <= 0)
		{
			m_LookUptTime = 0;
			if ((bool)m_LookOutMeshRendere)
			{
				((Renderer)m_LookOutMeshRendere).enabled = false;
			}
		}
		else
		{
			m_LookUptTime--;
			if ((bool)m_LookOutMeshRendere)
			{
				((Renderer)m_LookOutMeshRendere).enabled = true;
			}
		}
	}

	public void OnGUI()
	{
		if (GameDebug.Debug)
		{
			float num = Screen.height - 80;
			GUI.Box(new Rect(5f, num, 160f, 64f), string.Empty);
			GUILayout.BeginArea(new Rect(10f, num, 160f, 64f));
			GUILayout.Label("Step0:" + m_Step0);
			GUILayout.Label("Step1:" + m_Step1);
			GUILayout.EndArea();
		}
	}

	public void AddScore(int Val)
	{
		if (!ChkFlag(Flag.Dead))
		{
			PlayerInfo().m_Score += Val;
			GameMain.m_TotalScore += Val;
			if (GameMain.m_StartPlayerNum <= 1)
			{
				// Extra lives come from each 100000 boundary crossed since the last backup.
				// Example: backup 99500, score 100500 gives 1-0, so one life is added and the
				// backup becomes 100500. Multi-player games add to the shared stock instead.
				int num = (int)PlayerInfo().m_Score / 100000 - PlayerInfo().m_ScoreBackUp / 100000;
				if (num > 0)
				{
					PlayerInfo().m_Zanki += num;
					PlayerInfo().m_ScoreBackUp = (int)PlayerInfo().m_Score;
					SoundManager.StartSound(49171);
				}
			}
			else
			{
				int num2 = (int)GameMain.m_TotalScore / 100000 - GameMain.m_TotalScoreBackUp / 100000;
				if (num2 > 0)
				{
					GameMain.m_TotalPlayerStock += num2;
					GameMain.m_TotalScoreBackUp = (int)GameMain.m_TotalScore;
					SoundManager.StartSound(49171);
				}
			}
		}
	}

	/// <summary>
	/// The default step is 1/56, so 56 calls fill an empty gauge; it is clamped to 1 on entering
	/// gatling mode and ignored while the mode is active.
	/// </summary>
	public void AddGatlingGauge(float Val = 0.017857144f)
	{
		if (!ChkFlag(Flag.Dead) && !PlayerInfo().isGatlingMode && !(PlayerInfo().m_GatlingVal >= 1f))
		{
			PlayerInfo().m_GatlingVal += Val;
			if (PlayerInfo().m_GatlingVal >= 1f)
			{
				PlayerInfo().isGatlingMode = true;
				SoundManager.StartSound(28704);
				m_ObjGatling.StartGatlingMode();
				PlayerInfo().m_GatlingVal = 1f;
			}
		}
	}

	/// <summary>
	/// Shown only when no higher-priority window applies in DriveWindow.
	/// </summary>
	public void SetWindowSmile()
	{
		m_SmileTimer = 48;
	}

	public void SetGun(GunType Type, int Bullet = 50)
	{
		PlayerInfo().m_GunType = Type;
		PlayerInfo().m_Bullet = Bullet;
		// Clearing the burst counter stops a partial MGun/LGun burst from carrying over to the new
		// gun.
		m_ShotWork.m_MGunCount = 0;
	}

	public GunType GetGun()
	{
		return PlayerInfo().m_GunType;
	}

	public bool isDynamiteCursor
	{
		get
		{
			return ChkFlag(Flag.DynamiteCursor);
		}
	}

	public void AddBomb()
	{
		PlayerInfo().m_Bomb++;
		if (PlayerInfo().m_Bomb > 5)
		{
			// Bombs are capped at 5.
			PlayerInfo().m_Bomb = 5;
		}
	}

	protected void ClearLasso()
	{
		m_LassoCount = 0;
	}

	private void DriveWindow()
	{
		BarBase barBase = GameMain.GetBarBase();
		barBase.SetPlayerBullet(m_PlIndex, PlayerInfo().m_Bullet);
		if (m_SmileTimer > 0)
		{
			m_SmileTimer--;
		}
		// Window priority is Dead, then held dynamite, gatling mode, a special gun with bullets,
		// the smile timer and finally m_WindowFace. The first three also show 0 bullets.
		if (ChkFlag(Flag.Dead))
		{
			barBase.SetPlayerBullet(m_PlIndex, 0);
			barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.FaceDamage);
		}
		else if (ChkFlag(Flag.Dynamite))
		{
			barBase.SetPlayerBullet(m_PlIndex, 0);
			barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.Dynamite);
		}
		else if (PlayerInfo().isGatlingMode)
		{
			barBase.SetPlayerBullet(m_PlIndex, 0);
			if (m_ChrIndex == GameMain.ChrIndex.Dolis)
			{
				barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.FaceStare);
			}
			else
			{
				barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.VGun);
			}
		}
		else if (PlayerInfo().m_Bullet > 0)
		{
			switch (PlayerInfo().m_GunType)
			{
			case GunType.SGun:
				barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.SGun);
				break;
			case GunType.MGun:
				barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.MGun);
				break;
			case GunType.GGun:
				barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.GGun);
				break;
			case GunType.LGun:
				barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.LGun);
				break;
			case GunType.PGun:
				barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.PGun);
				break;
			}
		}
		else if (m_SmileTimer > 0)
		{
			barBase.SetPlayerWindow(m_PlIndex, BarPlayer.WindowType.FaceSmile);
		}
		else
		{
			barBase.SetPlayerWindow(m_PlIndex, m_WindowFace);
		}
	}

	public bool ChkFlag(Flag flag)
	{
		return (m_Flag & flag) != 0;
	}

	public void SetFlag(Flag flag)
	{
		m_Flag |= flag;
	}

	public void ResetFlag(Flag flag)
	{
		m_Flag &= ~flag;
	}

	public bool ChkMuteki()
	{
		// The title demo always counts as Muteki; so do blink or Muteki time left, the Shot
		// attribute, Dead and gatling mode.
		if (GameMain.isTitleDemo)
		{
			return true;
		}
		if (m_BrinkMutekiTimer > 0)
		{
			return true;
		}
		if (m_MutekiTimer > 0)
		{
			return true;
		}
		if (ChkAtb(AtbBit.Shot))
		{
			return true;
		}
		if (ChkFlag(Flag.Dead))
		{
			return true;
		}
		if (PlayerInfo().isGatlingMode)
		{
			return true;
		}
		return false;
	}

	private void GoRestart()
	{
		SetGun(GunType.Normal, 0);
		m_Combo = 0;
		ResetFlag(Flag.Dynamite);
		if (GameMain.m_StartPlayerNum <= 1)
		{
			// One player: DecZanki returning true ends the game outright.
			if (PlayerInfo().DecZanki())
			{
				GameMain.GetBarBase().GetBarPlayer(m_PlIndex).StartGameOver();
				GameMain.StartGameOver();
				return;
			}
		}
		else
		{
			// With no shared stock left, this player is out, and the whole game ends only if
			// ChkGameOverAll agrees; otherwise one stock is spent on the restart.
			if (GameMain.m_TotalPlayerStock == 0)
			{
				PlayerInfo().isGameOver = true;
				GameMain.GetBarBase().GetBarPlayer(m_PlIndex).StartGameOver();
				if (GameMain.ChkGameOverAll())
				{
					GameMain.StartGameOver();
				}
				else
				{
					GoGameOver();
				}
				return;
			}
			GameMain.m_TotalPlayerStock--;
		}
		PlayerInfo().InitRestart();
		Step0Set(14);
	}

	private void GoDead()
	{
		Step0Set(13);
	}

	/// <summary>
	/// Returns false with no effect while ChkMuteki holds; otherwise it kills the player, and Fire
	/// picks the burning fall.
	/// </summary>
	public bool AddDamage(bool Fire)
	{
		if (ChkMuteki())
		{
			return false;
		}
		if (Fire)
		{
			SetAtb(AtbBit.Fire);
		}
		SetFlag(Flag.Dead);
		GoDead();
		return true;
	}

	private void GoShibire()
	{
		Step0Set(9);
		// On exact ground height the fall is skipped, going straight to StepShibire's sub-state 2.
		if (this.transform.position.y == StageRoot.Ground)
		{
			Step1Set(2);
		}
	}

	public bool SetLasso()
	{
		if (ChkMuteki())
		{
			return false;
		}
		GoShibire();
		return true;
	}

	private void GoGameOver()
	{
		if (m_ChrIndex == GameMain.ChrIndex.Bullet)
		{
			((wgObjPlayerBullet)this).m_Drone.PlGameOver();
		}
		Step0Set(15);
	}

	/// <summary>
	/// Only ever raises the timer; states that call it each frame keep protection until 16 frames
	/// after they stop.
	/// </summary>
	public void SetMutekiTimer(int Frame = 16)
	{
		if (Frame >= m_MutekiTimer)
		{
			m_MutekiTimer = Frame;
		}
	}

	public GameMain.PlayerInfo PlayerInfo()
	{
		return GameMain.GetPlayerInfo(m_PlIndex);
	}

	/// <summary>
	/// True when this player is out of the game or in the normal state; for Bullet the drone must
	/// also be in its step 1.
	/// </summary>
	public bool SyncNormal()
	{
		if (PlayerInfo().isGameOver)
		{
			return true;
		}
		if (m_Step0 == 1)
		{
			if (m_ChrIndex != GameMain.ChrIndex.Bullet || ((wgObjPlayerBullet)this).m_Drone.Step0() == 1)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// True if any bit of the mask is held; PadTrg does the same for newly pressed bits.
	/// </summary>
	public bool PadLev(int Bit)
	{
		return (m_PadLev & Bit) != 0;
	}

	public bool PadTrg(int Bit)
	{
		return (m_PadTrg & Bit) != 0;
	}
}
