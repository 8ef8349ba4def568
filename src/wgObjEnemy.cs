/*
 * Base behaviour for enemies, run each frame as _PriStep, _Step, _Anm and _PostStep. _PriStep
 * updates the hit flash, the low-HP pulse and the paralysis ("Shibire") countdown, then sets
 * m_StepCancel, which makes Step0TblJumpEnemy and _Anm skip that frame. The step table maps 0 to
 * init, 1 to strike, 2 to damage, 3 to dead, and the rest to common ground movement with an
 * optional one-shot event. SetDamage, GoStrike and GoDead change HP and the step. On death,
 * AddScore pays a combo-scaled score, spawns a score chip and drops m_Item. Target lookups cache
 * one player for DLastTgtTimer frames.
 */
using UnityEngine;

public class wgObjEnemy : wgObjCharacter
{
	/// <summary>
	/// Indexed by (int)ScoreType. For example, Score1000 is index 6, which gives 1000.
	/// </summary>
	static int[] ScoreTbl = new int[]
	{
		0,
		100,
		200,
		300,
		400,
		500,
		1000,
		1500,
		2000,
		3000,
		5000
	};

	/// <summary>
	/// Static, so every enemy advances the same position in IG_Tbl.
	/// </summary>
	public static int m_ItemCount = 0;
	/// <summary>
	/// Cyclic replacement table for bonus drops, stepped once per bonus item. A Nop entry keeps the
	/// bonus unchanged.
	/// </summary>
	static ItemType[] IG_Tbl = new ItemType[]
	{
		ItemType.Nop,
		ItemType.Nop,
		ItemType.Nop,
		ItemType.ConvPow,	//3
		ItemType.Nop,
		ItemType.Nop,
		ItemType.Nop,
		ItemType.ConvPow,	//7
		ItemType.Nop,
		ItemType.Nop,
		ItemType.CollBag,	//10
		ItemType.Nop,
		ItemType.Nop,
		ItemType.ConvPow,	//13
		ItemType.Nop,
		ItemType.Nop,
		ItemType.Nop,
		ItemType.Nop,
		ItemType.Nop,
		ItemType.Bomb,		//19
		ItemType.Nop,
		ItemType.Nop,
		ItemType.CollBag,	//22
		ItemType.Nop,
		ItemType.Nop,
		ItemType.ConvPow,	//25
		ItemType.Nop,
		ItemType.Nop,
		ItemType.Nop,
		ItemType.Nop,
		ItemType.Nop,
		ItemType.PowHatena,	//31
	};

	public enum CommonEvent
	{
		Nop,
		ChkMukiX,
	}

	public enum DamageType
	{
		Nop,
		Normal,
		Stop,
		Anm,
	}

	public enum ScoreType
	{
		NoScore,
		Score100,
		Score200,
		Score300,
		Score400,
		Score500,
		Score1000,
		Score1500,
		Score2000,
		Score3000,
		Score5000,
	}

	public enum ShibireType
	{
		Nop,
		Normal,
		Slow,
		Boss,
	}

	/// <summary>
	/// A hit sets m_DmgFlash to 1, and it falls by 1/6 per frame, reaching 0 after six frames.
	/// </summary>
	public const int DamageFlashFrame = 6;

	protected const int HitStopFrame = 3;
	protected int m_HitStop;

	protected const int DShibire = 256; //だいたい4.2秒
	protected const int DShibireShort = 160; //だいたい2.6秒
	/// <summary>
	/// Once the remaining paralysis frames drop to this value or below, the flash pulses faster and
	/// deeper.
	/// </summary>
	protected const int DShibireFlash = 48;
	public ItemType m_Item;
	[System.NonSerialized]
	public int m_Shibire;
	protected float m_ShibireAnm;
	public ScoreType m_Score;
	protected float m_DyingAnm;
	public float m_LimitL = -100.0f;
	public float m_LimitR =  100.0f;
	[System.NonSerialized]
	public bool m_StepCancel;

	public ShibireType m_ShibireType = ShibireType.Normal;
	protected ObjAnm m_AnmDamge = new ObjAnm();
	public DamageType m_DamgeType = DamageType.Normal;
	/// <summary>
	/// Offset from the enemy where the hit flash is placed. x and y are added to the position each
	/// frame, and z is used as is.
	/// </summary>
	public Vector3 m_DmgPos = new Vector3(0.0f, 0.0f, 1024.0f);
	public int m_DmgAnmInterval; //何ダメージを受けたらダメージアニメを行うか
	/// <summary>
	/// Damage accumulated since the last damage animation. It is compared against m_DmgAnmInterval.
	/// </summary>
	private float m_DmgAnmIntervalHP;

	protected wgObjPlayer m_LastTgtPl;		//最後に狙ったプレイヤー
	protected Vector3 m_LastTgtPos;			//最後に入手したターゲット
	protected int m_LastTgtTimer;			//次にターゲット入手する時間
	protected const int DLastTgtTimer = 60;

	protected CommonEvent m_CommonEvent;
	protected int m_CommonStep;				//イベント起動時に移行するステップ

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public override void _Init()
	{
		base._Init();
		m_AnmDamge.Init(this);
		m_LastTgtPl = GameMain.GetRandPlayer();
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public override void _PriStep()
	{
		base._PriStep();

		//ダメージ点滅
		if(m_DmgFlash > 0.0f)
		{
			// The world position is refreshed only while the flash is active.
			m_DmgFlash -= 1.0f/DamageFlashFrame;
			if(m_DmgFlash < 0.0f)
			{
				m_DmgFlash = 0.0f;
			}
			m_DmgPosWld = m_DmgPos;
			m_DmgPosWld.x += transform.position.x;
			m_DmgPosWld.y += transform.position.y;
		}

		//体力がある境界以下の時、点滅
		if(m_Dying > 0.0f && m_HP <= m_Dying)
		{
			// A 16-frame cycle. m_DyingFlash swings between 0 and 0.5 while HP is at or below
			// m_Dying.
			m_DyingAnm += 1.0f/16.0f;
			if(m_DyingAnm > 1.0f)
			{
				m_DyingAnm -= 1.0f;
			}
			m_DyingFlash = Mathf.Sin(2.0f*Mathf.PI*m_DyingAnm)*0.25f +
						0.25f;
		}
		else
		{
			m_DyingFlash = 0.0f;
		}

		//しびれ演出
		if(m_Shibire > 0)
		{
			m_Anm.RefreshSprite();
			m_Shibire--;
			// m_Shibire has already been decremented here. Above 48 frames the pulse has a
			// 32-frame period with values from 0.5 to 1. In the last 48 frames it has a 16-frame
			// period with values from 0 to 1.
			if(m_Shibire > DShibireFlash)
			{
				m_ShibireAnm += 1.0f/32.0f;
				m_ShibireFlash = Mathf.Sin(2.0f*Mathf.PI*m_ShibireAnm)*0.25f +
							0.75f;
			}
			else
			{
				m_ShibireAnm += 1.0f/16.0f;
				m_ShibireFlash = Mathf.Sin(2.0f*Mathf.PI*m_ShibireAnm)*0.5f +
							0.5f;
			}
		}
		else
		{
			m_ShibireAnm = 0.0f;
			m_ShibireFlash = 0.0f;
		}

		//ステップ停止フラグ
		if(m_ShibireType == ShibireType.Boss || m_ShibireType == ShibireType.Slow)
		{
			// Boss and Slow types are cancelled only on frames where m_Shibire is not a multiple
			// of 4, so they still step one frame in four. Other types freeze until m_Shibire
			// reaches 0.
			m_StepCancel = (m_Shibire & 3) == 0 ? false : true;
		}
		else
		{
			m_StepCancel = (m_Shibire == 0) ? false : true;
		}

		// The Stop type freezes for HitStopFrame frames after a hit. The Anm type drives its
		// separate damage animation and stays frozen while that animation is not synced.
		if(m_DamgeType == DamageType.Stop)
		{
			if(m_HitStop > 0)
			{
				m_HitStop--;
				m_StepCancel = true;
			}
		}
		else if(m_DamgeType == DamageType.Anm)
		{
			if(!m_AnmDamge.AnmSync())
			{
				m_AnmDamge.AnmDrive();
			}
			if(!m_AnmDamge.AnmSync())
			{
				m_StepCancel = true;
			}
		}
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public override void _Step()
	{
		StepDelegate[] STEP = new StepDelegate[]
		{
			StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
		};

		Step0TblJumpEnemy(STEP);
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected override void Step0TblJump(StepDelegate[] Tbl)
	{
		// Blocked on purpose: enemy tables must go through Step0TblJumpEnemy so that m_StepCancel
		// is honoured.
		Debug.LogError("Step0TblJumpEnemyを使ってください");
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected virtual void Step0TblJumpEnemy(StepDelegate[] Tbl)
	{
		if(m_StepCancel)return;
		// m_Step0 indexes the table directly, so every step value in use needs an entry.
		Tbl[m_Step0]();
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public override void _PostStep()
	{
		base._PostStep();
		// Counts down the target cache. At zero, the next lookup picks a player again.
		if(m_LastTgtTimer > 0)m_LastTgtTimer--;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public override void _Anm()
	{
		if(m_StepCancel)return;
		base._Anm();
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected virtual void StepInit()
	{
		AnmSet(0);
		// Moves on to step 4, the first common movement step.
		if(m_Step0 == 0)
		{
			Step0Set(4);
		}
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected virtual void StepStrike()
	{
		AnmSetChk();
		CommonMove();
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected virtual void StepDamage()
	{
		AnmSetChk();
		CommonMove();
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected virtual void StepDead()
	{
		AnmSetChk(3); //瀕死
		// After the dying animation syncs, restores the spawn position and releases the object.
		if(AnmSync())
		{
			transform.position = m_StartPos;
			Release();
		}
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected void StepCommon()
	{
		AnmSetChk();
		CommonMove();
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected void CommonMove()
	{
		XCalcMuki(m_Spd.x);

		float GroundY;
		// Ground height comes from the ground line at the current x. Without a ground line,
		// m_TgtPos.y is used.
		if(m_GroundLine != null)
		{
			GroundLine GL = m_GroundLine;
			GroundY = GL.GetValue(transform.position.x);
		}
		else
		{
			GroundY = m_TgtPos.y;
		}

		//地面高さ補正
		if(ChkAtb(AtbBit.CommonJumpUp | AtbBit.CommonJumpDown))
		{
			SetAtb(AtbBit.CommonJumpDown);

			m_Spd.y += m_Acc.y;
			transform.AddPosY(m_Spd.y);
			if(m_Spd.y <= 0.0f)
			{
				ResetAtb(AtbBit.CommonJumpUp);
				if(transform.position.y <= GroundY)
				{
					ResetAtb(AtbBit.CommonJumpDown);
					m_Acc.y = 0;
					m_Spd.y = 0;
					transform.SetPosY(GroundY);
				}
			}
		}
		else if(m_GroundLine != null)
		{
			// Without a jump, the enemy is snapped onto the ground line every frame.
			transform.SetPosY(GroundY);
		}

		//イベント
		bool Flg = false;
		// A one-shot event: when its check passes, the event is cleared and the step jumps to
		// m_CommonStep.
		switch(m_CommonEvent)
		{
		case CommonEvent.ChkMukiX:
			if(ChkTgtMukiX())
			{
				Flg = true;
			}
		break;
		}

		if(Flg)
		{
			m_CommonEvent = CommonEvent.Nop;
			Step0Set(m_CommonStep);
		}

		AttackSub();
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected void AttackSub()
	{
		if(ChkAtb(AtbBit.Attack))
		{
			Rect _Rect = m_AtkRect;
			// The hit effect goes on the line from the attack rect origin to the defender rect,
			// weighted by the rect diagonals. Diagonals of 10 and 30 put it a quarter of the way
			// to the defender.
			EnAtkPl3(_Rect, 1.0f, ChkAtb(AtbBit.Fire), (Rect _DefRect) => {
				Vector3 Pos1 = m_AtkRect.position;
				if(DFlagHRev)
				{
					Pos1.x = -Pos1.x;
				}
				Pos1 += transform.position;
				Pos1.z -= 3.0f;

				float Val1 = Mathf.Sqrt(_Rect.width*_Rect.width + _Rect.height*_Rect.height);
				float Val2 = Mathf.Sqrt(_DefRect.width*_DefRect.width + _DefRect.height*_DefRect.height);

				Vector3 GenPos = Vector3.Lerp(Pos1, _DefRect.position, Val1/(Val1 + Val2));
				GenPos.z = -10.0f;

				GameObject O = ObjGen("ObjEffOld", GenPos, 0);
				wgObjEffOld Eff = O.GetComponent<wgObjEffOld>();
				Eff.SetPram(null, 50, 72, 0, 0, 0);
			});
		}
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected void StepCommonXY()
	{
		// Free movement with no ground snapping and no event handling.
		AnmSetChk();

		m_Spd.x += m_Acc.x;
		m_Spd.y += m_Acc.y;

		transform.AddPosX(m_Spd.x);
		transform.AddPosY(m_Spd.y);
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public void SetCommonEvent(CommonEvent Mode, int Step)
	{
		m_CommonEvent = Mode;
		m_CommonStep = Step;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public bool DriveJumpY(float AccY, float Ground)
	{
		//地面高さ補正
		m_Spd.y += AccY;
		transform.AddPosY(m_Spd.y);
		if(transform.position.y <= Ground)
		{
			transform.SetPosY(Ground);
			return true;
		}
		return false;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public virtual void SetDamage(wgObjPlayer m_Player, float Damage, AtbBit Bit, int Combo = 1)
	{
		// While in the Strike state, every hit is redirected to GoStrike and normal damage is
		// skipped.
		if(ChkAtb(AtbBit.Strike))
		{
			GoStrike(m_Player);
			return;
		}

		if(m_Player)
		{
			// While guarding, player hits other than bombs do nothing. The guard sound is skipped
			// when the Map attribute is set.
			if((Bit & AtbBit.Bomb) == 0 && ChkAtb(AtbBit.Guard))
			{
				//ガード中はボム以外無効
				if(ChkAtb(AtbBit.Map))
				{
				}
				else
				{
					SoundManager.StartSound(32792);
				}
				return;
			}
			m_DmgFlash = 1.0f;
			m_HitStop = HitStopFrame;
		}

		// HP drops even when m_Player is null, but without flash, hit-stop, hit score or sound.
		m_HP -= Damage;

		if(m_Player)
		{
			if(m_HP > 0)
			{
				m_DmgAnmIntervalHP += Damage;
				// Example: with an interval of 10 and hits of 4, the totals run 4, 8, then 12,
				// which triggers the animation and resets to 0, discarding the excess.
				if(m_DmgAnmIntervalHP > m_DmgAnmInterval)
				{
					m_DmgAnmIntervalHP = 0;

					if(m_DamgeType == DamageType.Anm)
					{
						m_AnmDamge.AnmSet(2);
						m_AnmDamge.AnmDrive();
					}
				}
			}

			if(!ChkAtb(AtbBit.NoUchikomiScore))
			{
				// The 10-point hit score is always given against bosses. Other enemies give it
				// only when the stage is not cleared by defeating bosses.
				if(ChkAtb(AtbBit.Boss) || GameMain._GameMain.m_StageClearType != GameMain.STAGE_CLEAR_TYPE.Boss)
				{
					m_Player.AddScore(10);
				}
			}

			SoundManager.StartSound(36874);
		}

		if(m_HP <= 0)
		{
			// Each boss death lowers m_BossCount. On a boss-clear stage, the death that brings it
			// to 0 clears the stage.
			if(ChkAtb(AtbBit.Boss))
			{
				if(GameMain._GameMain)
				{
					GameMain._GameMain.m_BossCount--;
					if(GameMain._GameMain.m_StageClearType ==
					 GameMain.STAGE_CLEAR_TYPE.Boss &&
					 GameMain._GameMain.m_BossCount == 0)
					{
						GameMain.StageClear();
					}
				}
			}
			GoDead();
			AddScore(m_Player, Combo);
			GameMain.DecGameTimer(1);
		}
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public bool GoLasso()
	{
		if(m_Shibire == 0)
		{
			// Returns false and leaves the count unchanged while already paralysed. Non-boss types
			// get 256 frames and bosses get 160.
			m_Shibire = m_ShibireType != ShibireType.Boss ? DShibire : DShibireShort;
			return true;
		}
		return false;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public void GoStrike(wgObjPlayer Player)
	{
		// A strike takes a fixed 16 HP, clamped at 0, and gives no score. The enemy enters step 1
		// even when HP reaches 0.
		SetAtb(AtbBit.Sutegoma | AtbBit.NoFruit | AtbBit.Hit | AtbBit.NoWay);
		m_HP -= 16;
		if(m_HP <= 0)
		{
			m_HP = 0;
			if(ChkAtb(AtbBit.Boss))
			{
				if(GameMain._GameMain)
				{
					GameMain._GameMain.m_BossCount--;
					if(GameMain._GameMain.m_StageClearType ==
					 GameMain.STAGE_CLEAR_TYPE.Boss &&
					 GameMain._GameMain.m_BossCount == 0)
					{
						GameMain.StageClear();
					}
				}
			}
		}

		Step0Set(1);
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public virtual void GoDead()
	{
		SetAtb(AtbBit.Sutegoma | AtbBit.NoFruit | AtbBit.Hit | AtbBit.NoWay | AtbBit.NoJump);
		// Clearing paralysis lets m_StepCancel drop, so the dead step can run.
		m_Shibire = 0;
		Step0Set(3);
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public Vector3 GetRandPlPos()
	{
		// A player is picked again only once the cache timer has reached 0. Each call restarts the
		// timer at 60 frames.
		if(m_LastTgtTimer == 0)
		{
			m_LastTgtPl = GameMain.GetNearPlayerX(transform.position, 32.0f);
		}

		if(m_LastTgtPl != null)
		{
			m_LastTgtPos = m_LastTgtPl.m_TgtPosFormEn;
			if(m_LastTgtPl.m_ChrIndex == GameMain.ChrIndex.Bullet)
			{
				// Bullet characters are targeted 24 units lower.
				m_LastTgtPos.y -= 24;
			}
		}

		m_LastTgtTimer = DLastTgtTimer;
		// If no player is found, the last cached position is returned.
		return m_LastTgtPos;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public Vector3 GetNearPlPos()
	{
		if(m_LastTgtTimer == 0)
		{
			m_LastTgtPl = GameMain.GetNearPlayerX(transform.position, 0); //最も近いプレイヤーにターゲット
		}

		if(m_LastTgtPl != null)
		{
			m_LastTgtPos = m_LastTgtPl.m_TgtPosFormEn;
			if(m_LastTgtPl.m_ChrIndex == GameMain.ChrIndex.Bullet)
			{
				m_LastTgtPos.y -= 24;
			}
		}

		m_LastTgtTimer = DLastTgtTimer;
		return m_LastTgtPos;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public float GetNearPlLenX()
	{
		Vector3 Tgt = GetNearPlPos();
		return Mathf.Abs(Tgt.x - transform.position.x);
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public bool EnShotChk()
	{
		// No shot while ChkScrBorderX(-16) holds. Otherwise a shot is allowed when a player is
		// within 128 in x or a cursor is within 64.
		if(ChkScrBorderX(-16))
		{
			return false;
		}

		//Player判定
		wgObjPlayer Player = GameMain.GetNearPlayerX(transform.position, 0.0f);
		if(Player)
		{
			if(Mathf.Abs(Player.transform.position.x - transform.position.x) < 128)
			{
				return true;
			}
		}

		//Cursor判定
		wgObjCursor Cursor = GameMain.GetNearCursorX(transform);
		if(Cursor)
		{
			if(Mathf.Abs(Cursor.transform.position.x - transform.position.x) < 64)
			{
				return true;
			}
		}
		return false;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	void ItemGen(ItemType Item)
	{
		if(Item == ItemType.Nop)return;
		Vector3 Pos = Vector3.zero;
		// The item spawns at the first defence rect's x and y offset, or at the enemy origin if
		// there is none.
		if(m_DefRectArray.Length > 0)
		{
			Pos.x += m_DefRectArray[0].x;
			Pos.y += m_DefRectArray[0].y;
		}

		ItemType OK_Item = Item;
		switch(Item)
		{
		case ItemType.Bonus500:
		case ItemType.Bonus1000:
		case ItemType.Bonus1500:
		case ItemType.Bonus5000:
			// Example: with m_ItemCount at 3, a bonus becomes ConvPow. The counter wraps to 0
			// after index 31.
			OK_Item = IG_Tbl[m_ItemCount] != ItemType.Nop ? IG_Tbl[m_ItemCount] : Item;
			m_ItemCount++;
			if(m_ItemCount >= IG_Tbl.Length)
			{
				m_ItemCount = 0;
			}
		break;
		}

		switch(OK_Item)
		{
		case ItemType.CollBag:
		case ItemType.Money:
			// Clearing OK_Item stops a second spawn below. The money flag follows the original
			// Item, so a bonus replaced by CollBag gives a plain bag.
			OK_Item = ItemType.Nop;
			GameObject O = ObjGen("ObjItemCollBag", transform.position + Pos, 0);
			if(Item == ItemType.Money)
			{
				wgObjItemCollBag Bag = O.GetComponent<wgObjItemCollBag>();
				Bag.m_Money = true;
			}
		break;
		}

		if(OK_Item != ItemType.Nop)
		{
			GameObject O = ObjGen("ObjItem", transform.position + Pos, 0);
			wgObjItem Item2 = O.GetComponent<wgObjItem>();
			Item2.m_ItemType = OK_Item;
			// The item takes the enemy's parent.
			O.transform.parent = transform.parent;
		}
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	public void AddScore(wgObjPlayer Player, int Combo=1)
	{
		if(Player == null)
		{
			return;
		}

		int OK_Combo;
		// Combo 0 chains onto the player's combo. The multiplier is the new combo minus 2, clamped
		// to 1..5, so a combo of 5 becomes 6 and gives a multiplier of 4. An explicit combo
		// overwrites the player's combo and is capped at 7.
		if(Combo == 0)
		{
			Player.m_Combo++;

			OK_Combo = Player.m_Combo - 2;
			if(OK_Combo < 1)OK_Combo = 1;
			if(OK_Combo > 5)OK_Combo = 5;
		}
		else
		{
			Player.m_Combo = Combo;
			OK_Combo = Combo;
			if(OK_Combo > 7)OK_Combo = 7;
		}

		// The achievement fires only at a multiplier of exactly 5, for the two listed characters,
		// and never in the title demo.
		if(OK_Combo == 5)
		{
			if(Player.PlayerInfo().m_ChrIndex == GameMain.ChrIndex.Clint ||
			 Player.PlayerInfo().m_ChrIndex == GameMain.ChrIndex.Annie)
			{
				if(!GameMain.isTitleDemo)
				{
					Steamworks.SteamUserStats.SetAchievement("WGR_ETC1");
				}
			}
		}

		// Example: Score500 with a multiplier of 3 adds 1500. The chip receives the multiplier
		// minus 1.
		Player.AddScore(ScoreTbl[(int)m_Score] * OK_Combo);
		ScoreGen((int)m_Score, OK_Combo-1, Player);

		ItemGen(m_Item);
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	void ScoreGen(int ScoreIndex, int Combo, wgObjPlayer Player)
	{
		if(ScoreIndex == 0)
		{
			return;
		}

		Vector3 Pos = Vector3.zero;
		if(m_DefRectArray.Length > 0)
		{
			Pos.x += m_DefRectArray[0].x;
			// The chip appears at the top edge of the first defence rect.
			Pos.y += m_DefRectArray[0].y + m_DefRectArray[0].height;
		}

		GameObject O = ObjGen("ObjScoreChip", transform.position + Pos, 0);
		wgObjScoreChip Chip = O.GetComponent<wgObjScoreChip>();
		Chip.SetPram(ScoreIndex, Combo, Player);
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected bool EnAtkPl3(Rect rect,
							float Damage = 1.0f,
							bool Fire = false,
							ChkDefRectCB FuncCB = null)
	{
		bool Flg = false;
		Vector3 Base = transform.position;
		// Converts the local rect to world space, mirrored by the flip flags. Flg is overwritten
		// by each hit, so it reports the last body or drone hit.
		rect.x = (!DFlagHRev ? rect.x : -rect.x) + Base.x;
		rect.y = (!DFlagVRev ? rect.y : -rect.y) + Base.y;

		for(int i=0;i<GameMain.GetPlayerNum();i++)
		{
			wgObjPlayer P = GameMain.GetPlayer(i);

			//プレイヤー本体
			if(!P.ChkMuteki())
			{
				if(P.ChkDefRect(rect, float.MaxValue, FuncCB))
				{
					Flg = P.AddDamage(Fire);
				}
			}

			//ドローン
			if(P.m_ChrIndex == GameMain.ChrIndex.Bullet)
			{
				// Bullet characters also have a drone, and it is hit-tested separately.
				wgObjPlDrone D = ((wgObjPlayerBullet)P).m_Drone;
				if(!D.ChkMuteki())
				{
					if(D.ChkDefRect(rect, float.MaxValue, FuncCB))
					{
						Flg = D.AddDamage(Fire);
					}
				}
			}
		}
		return Flg;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected bool EnShibirePl(Rect rect)
	{
		bool Flg = false;
		Vector3 Base = transform.position;
		rect.x = (!DFlagHRev ? rect.x : -rect.x) + Base.x;
		rect.y = (!DFlagVRev ? rect.y : -rect.y) + Base.y;

		for(int i=0;i<GameMain.GetPlayerNum();i++)
		{
			wgObjPlayer P = GameMain.GetPlayer(i);
			if(P.ChkDefRect(rect, float.MaxValue, null))
			{
				// Every overlapping player is lassoed. The result comes from the last one.
				Flg = P.SetLasso();
			}
		}
		return Flg;
	}

	//--------.---------.---------.---------.---------.---------.---------.---------*/
	protected override void OnDrawGizmosSelected()
	{
		base.OnDrawGizmosSelected();

		Gizmos.color = new Color(0, 1, 0, 1);
		// Draws the m_LimitL..m_LimitR band as a box 1000 units tall, centred on the midpoint of
		// the limits.
		Vector3 Pos = new Vector3((m_LimitL + m_LimitR) * 0.5f, 0.0f, 0.0f);
		Gizmos.DrawWireCube(Pos, new Vector3(m_LimitR - m_LimitL, 1000.0f, 0.0f));
	}
}
