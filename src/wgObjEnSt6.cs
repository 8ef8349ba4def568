/*
 * Stage-six enemies, a bullet and a mist effect, each run as a per-frame state machine. Most
 * classes build a delegate table in _Step, hand it to Step0TblJumpEnemy, and move between entries
 * with Step0Set and Step0Inc. Several work as parent and children. wgObjEnSt6_1A pushes its step
 * number to its parts each frame. wgObjEnSt6_2C records its path so its segments can replay it
 * with a delay. wgObjEnSt6_2AGen spawns rows of wgObjEnSt6_2A. wgObjEnSt6BossSub trails a parent
 * transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trails m_ParentTransform each frame: it eases toward the parent's position plus m_Ofset and is
/// kept within m_Rad of that point.
/// </summary>
public class wgObjEnSt6BossSub : wgObjEnemy
{
	/// <summary>
	/// Must be assigned before _Init, which reads its position; _Step also reads its MeshRenderer
	/// every frame.
	/// </summary>
	public Transform m_ParentTransform;

	public Vector3 m_Ofset;

	public float m_Rad;

	/// <summary>
	/// Lerp fraction applied each frame: 0 leaves the position to the radius clamp alone, 1 snaps
	/// onto the target.
	/// </summary>
	public float m_Par;

	/// <summary>
	/// When false, the X coordinate is pinned to the target after the radius clamp, so the clamp
	/// can be exceeded on the other axis.
	/// </summary>
	public bool m_EnableX = true;

	public bool m_EnableY = true;

	private float m_Timer;

	public override void _Init()
	{
		base._Init();
		// Starts on the parent's position rather than on the offset target, so the first frames
		// ease out toward m_Ofset.
		this.transform.position = this.m_ParentTransform.position;
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this.StepInit),
			new wgObjBase.StepDelegate(this.StepStrike),
			new wgObjBase.StepDelegate(this.StepDamage),
			new wgObjBase.StepDelegate(this.StepDead),
			new wgObjBase.StepDelegate(this.StepCommon)
		};
		base.Step0TblJumpEnemy(array);
		// Takes the parent's current material every frame, so the piece always renders like its
		// parent.
		base.GetComponent<MeshRenderer>().material = this.m_ParentTransform.GetComponent<MeshRenderer>().material;
		Vector3 position = this.transform.position;
		Vector3 b = this.m_ParentTransform.position + this.m_Ofset;
		// Example: target (0,0), position (100,0), m_Par 0.1 gives (90,0); with m_Rad 50 the clamp
		// below pulls it to (50,0).
		position = Vector3.Lerp(position, b, this.m_Par);
		Vector3 vector = position - b;
		if (vector.magnitude > this.m_Rad)
		{
			position = b + vector.normalized * this.m_Rad;
		}
		this.transform.position = position;
		if (!this.m_EnableX)
		{
			this.transform.SetPosX(b.x);
		}
		if (!this.m_EnableY)
		{
			this.transform.SetPosY(b.y);
		}
	}
}
/// <summary>
/// Bullet whose table runs StepInit and then StepCommon for every later step.
/// </summary>
public class wgObjEnSt6BossTunder : wgObjEnShot
{
	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this.StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon)
		};
		base.Step0TblJumpEnemy(array);
	}
}
/// <summary>
/// Scrolls three texture layers sideways and raises a mist level passed to the shader as _OfsA, in
/// stages gated by the game timer.
/// </summary>
public class wgObjEnSt6Mist : wgObjEffect
{
	/// <summary>
	/// Added to the scroll position as speed/1024 per frame, so a speed of 8 moves one texture
	/// width every 128 frames.
	/// </summary>
	public float m_ScrollSpdAX;

	public float m_ScrollSpdBX;

	public float m_ScrollSpdCX;

	private float m_ScrollAX;

	private float m_ScrollBX;

	private float m_ScrollCX;

	private float m_MistVal;

	private MeshRenderer m_MeshRenderer;

	public override void _Init()
	{
		base._Init();
		this.m_MeshRenderer = base.GetComponent<MeshRenderer>();
	}

	public override void _Step()
	{
		// Step 0 starts the mist at -0.4. Steps 1 to 3 raise it by 1/600 per frame toward 0, 0.3
		// and 0.6, and advance once the timer is at or below 60, 40 and 0. Step 4 rises twice as
		// fast up to 0.8. A timer already at 0 still moves only one stage per frame.
		switch (base.Step0())
		{
		case 0:
			this.m_MistVal = -0.4f;
			base.Step0Inc();
			break;
		case 1:
			if (this.m_MistVal < 0f)
			{
				// At 1/600 per frame, going from -0.4 to 0 takes 240 frames.
				this.m_MistVal += 0.0016666667f;
			}
			if (GameMain.GetGameTimer() <= 60f)
			{
				base.Step0Inc();
			}
			break;
		case 2:
			if (this.m_MistVal < 0.3)
			{
				this.m_MistVal += 0.0016666667f;
			}
			if (GameMain.GetGameTimer() <= 40f)
			{
				base.Step0Inc();
			}
			break;
		case 3:
			if (this.m_MistVal < 0.6)
			{
				this.m_MistVal += 0.0016666667f;
			}
			if (GameMain.GetGameTimer() <= 0f)
			{
				base.Step0Inc();
			}
			break;
		case 4:
			this.m_MistVal += 0.0033333334f;
			if (this.m_MistVal > 0.8f)
			{
				this.m_MistVal = 0.8f;
			}
			break;
		}
		// Wrapping by one whole unit keeps each offset within about -1..1 however long the effect
		// runs.
		this.m_ScrollAX += this.m_ScrollSpdAX / 1024f;
		if (this.m_ScrollAX < -1f)
		{
			this.m_ScrollAX += 1f;
		}
		if (this.m_ScrollAX > 1f)
		{
			this.m_ScrollAX -= 1f;
		}
		this.m_ScrollBX += this.m_ScrollSpdBX / 1024f;
		if (this.m_ScrollBX < -1f)
		{
			this.m_ScrollBX += 1f;
		}
		if (this.m_ScrollBX > 1f)
		{
			this.m_ScrollBX -= 1f;
		}
		this.m_ScrollCX += this.m_ScrollSpdCX / 1024f;
		if (this.m_ScrollCX < -1f)
		{
			this.m_ScrollCX += 1f;
		}
		if (this.m_ScrollCX > 1f)
		{
			this.m_ScrollCX -= 1f;
		}
		// Renderer.material gives this renderer its own material instance, so these offsets do not
		// touch other objects that share the source material.
		this.m_MeshRenderer.material.SetTextureOffset("_TexA", new Vector2(this.m_ScrollAX, 0f));
		this.m_MeshRenderer.material.SetTextureOffset("_TexB", new Vector2(this.m_ScrollBX, 0f));
		this.m_MeshRenderer.material.SetTextureOffset("_TexC", new Vector2(this.m_ScrollCX, 0f));
		this.m_MeshRenderer.material.SetFloat("_OfsA", this.m_MistVal);
	}
}
/// <summary>
/// Body made of m_Sub parts that copy its step number and flip flag every frame, so the parts
/// animate with it.
/// </summary>
public class wgObjEnSt6_1A : wgObjEnemy
{
	/// <summary>
	/// _StepInit writes to indices 0 to 5, so at least six parts are required.
	/// </summary>
	public wgObjEnSt6_1ASub[] m_Sub;

	/// <summary>
	/// Number of turns toward centre already made; after 5, _StepMove never turns again.
	/// </summary>
	private int m_Turn;

	private int m_Shift;

	/// <summary>
	/// Slot order for parts 0 to 3; the random start in _StepInit rotates through it.
	/// </summary>
	private readonly int[] _IndexTbl = new int[]
	{
		0,
		2,
		1,
		3
	};

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this._StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this._StepDamage),
			new wgObjBase.StepDelegate(this._StepDead),
			new wgObjBase.StepDelegate(this._StepCommon),
			new wgObjBase.StepDelegate(this._StepMove),
			new wgObjBase.StepDelegate(this._StepCommon),
			new wgObjBase.StepDelegate(this._StepCommon)
		};
		base.Step0TblJumpEnemy(array);
		// A cancelled step while m_Shibire is zero sends the parts to step 2, this table's damage
		// entry.
		if (this.m_StepCancel && this.m_Shibire == 0)
		{
			this._Sub(2);
		}
	}

	private void _StepInit()
	{
		base.StepInit();
		// Parts 4 and 5 sit at m_Shift*20 and parts 0 to 3 fill 20-unit slots from 40 below that,
		// skipping x 0. With m_Shift 0, parts 4 and 5 are at 0 and the others at -40, -20, 20 and
		// 40, ordered by _IndexTbl.
		this.m_Shift = GameMain.GetRandom(5) - 2;
		float num = (float)this.m_Shift * 20f;
		this.m_Sub[4].transform.SetLocalPosX(num);
		this.m_Sub[5].transform.SetLocalPosX(num);
		num -= 40f;
		int random = GameMain.GetRandom(4);
		for (int i = 0; i < 4; i++)
		{
			if (num == 0f)
			{
				num += 20f;
			}
			// The + binds before &, so this is (i + random) & 3, a rotation through the four table
			// entries.
			this.m_Sub[this._IndexTbl[i + random & 3]].transform.SetLocalPosX(num);
			num += 20f;
		}
		// StepInit may have changed the step, so the parts are synced to the value it leaves.
		this._Sub(base.Step0());
	}

	private void _StepDamage()
	{
		base.StepDamage();
		this._Sub(base.Step0());
	}

	private void _StepDead()
	{
		base.StepDead();
		this._Sub(base.Step0());
	}

	private void _StepCommon()
	{
		base.StepCommon();
		this._Sub(base.Step0());
	}

	/// <summary>
	/// True when x shifted by m_Shift*20 is past +Ofs, or past -Ofs when m_MFlagHRev is set; e.g.
	/// unflipped, x 70 and shift 1 give 90 &gt; 80.
	/// </summary>
	private bool _ChkCenterMukiX(float Ofs)
	{
		if (this.m_MFlagHRev)
		{
			if (this.transform.position.x + (float)this.m_Shift * 20f < -Ofs)
			{
				return true;
			}
		}
		else if (this.transform.position.x + (float)this.m_Shift * 20f > Ofs)
		{
			return true;
		}
		return false;
	}

	private void _StepMove()
	{
		base.StepCommon();
		// Decides only at animation sync: a turn happens when past the edge or when GetRandom(3)
		// returns 0, and only while m_Turn is below 5. Otherwise the current step's animation
		// restarts.
		if (base.AnmSync())
		{
			if (this._ChkCenterMukiX(80f) || GameMain.GetRandom(3) == 0)
			{
				if (this.m_Turn < 5)
				{
					this.m_Turn++;
					base.Muki2Center();
					base.Step0Inc();
					// Pushed here because the return skips the _Sub call at the end.
					this._Sub(base.Step0());
					return;
				}
			}
			base.AnmSet(base.Step0());
		}
		this._Sub(base.Step0());
	}

	private void _Sub(int Step)
	{
		int i = 0;
		while (i < this.m_Sub.Length)
		{
			this.m_Sub[i].Step0Set(Step);
			this.m_Sub[i].m_DFlagHRev = this.m_DFlagHRev;
			i++;
		}
	}
}
/// <summary>
/// Part of wgObjEnSt6_1A. Every step plays animation Step0 + m_SubIndex*8, so part 2 in step 5
/// plays 21, giving each part its own block of eight.
/// </summary>
public class wgObjEnSt6_1ASub : wgObjEnemy
{
	public int m_SubIndex;

	public wgObjEnemy m_Parent;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this._StepAnm),
			new wgObjBase.StepDelegate(this._StepAnm),
			new wgObjBase.StepDelegate(this._StepAnm),
			new wgObjBase.StepDelegate(this._StepAnm),
			new wgObjBase.StepDelegate(this._StepAnm),
			new wgObjBase.StepDelegate(this._StepAnm),
			new wgObjBase.StepDelegate(this._StepAnm),
			new wgObjBase.StepDelegate(this._StepAnm)
		};
		base.Step0TblJumpEnemy(array);
	}

	private void _StepAnm()
	{
		base.AnmSetChk(base.Step0() + this.m_SubIndex * 8);
	}

	/// <summary>
	/// Copies the parent's m_Shibire before the base post-step runs, so the part shares the
	/// parent's state for it.
	/// </summary>
	public override void _PostStep()
	{
		if (this.m_Parent)
		{
			this.m_Shibire = this.m_Parent.m_Shibire;
		}
		base._PostStep();
	}
}
public class wgObjEnSt6_1D : wgObjEnemy
{
	/// <summary>
	/// Same value as the literal 120 used to clamp the target x in _StepBunki.
	/// </summary>
	private const float St6_1D_Border = 120f;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this.StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepDamage),
			new wgObjBase.StepDelegate(this._StepDead),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this._StepBunki),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon)
		};
		base.Step0TblJumpEnemy(array);
	}

	/// <summary>
	/// Plays the death animation and, at its sync point, jumps to step 9.
	/// </summary>
	private void _StepDead()
	{
		base.AnmSetChk();
		if (base.AnmSync())
		{
			base.Step0Set(9);
		}
	}

	/// <summary>
	/// If Anm3 is set when killed, the score becomes Score1000 and the step is overridden to 1,
	/// replacing what base.GoDead chose.
	/// </summary>
	public override void GoDead()
	{
		base.GoDead();
		if (base.ChkAtb(wgObjCharacter.AtbBit.Anm3))
		{
			this.m_Score = wgObjEnemy.ScoreType.Score1000;
			base.Step0Set(1);
		}
	}

	/// <summary>
	/// Chooses step 6, 7 or 8. Step 6 is taken when the nearest player is more than 96 away in x.
	/// Otherwise the target is the player's x plus GetRandomFPM(96), clamped to ±120. With no
	/// player the target stays 0.
	/// </summary>
	private void _StepBunki()
	{
		base.AnmSetChk();
		wgObjPlayer nearPlayerX = this.GetNearPlayerX();
		float num = 0f;
		if (nearPlayerX != null)
		{
			float num2 = nearPlayerX.transform.position.x - this.transform.position.x;
			if (Mathf.Abs(num2) > 96f)
			{
				base.Step0Set(6);
				return;
			}
			num = nearPlayerX.transform.position.x + GameMain.GetRandomFPM(96f);
		}
		if (num < -120f)
		{
			num = -120f;
		}
		if (num > 120f)
		{
			num = 120f;
		}
		// Step 8 is taken when the target lies to the left (diff < 0) and the sprite is unflipped,
		// or to the right and flipped; otherwise step 7.
		if (num - this.transform.position.x < 0f ^ this.m_DFlagHRev)
		{
			base.Step0Set(8);
			return;
		}
		base.Step0Set(7);
	}
}
/// <summary>
/// Steers toward a jittered m_StartPos by turning its heading a fixed amount each frame. It weaves
/// around the point and never homes in exactly.
/// </summary>
public class wgObjEnSt6_1E : wgObjEnemy
{
	/// <summary>
	/// Unit heading in the XY plane; _StepInit points it straight down.
	/// </summary>
	private Vector3 m_Nml;

	private float m_Agl = 1f;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this._StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepDamage),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this._StepMoveA),
			new wgObjBase.StepDelegate(this._StepMoveB)
		};
		base.Step0TblJumpEnemy(array);
	}

	private void _StepInit()
	{
		base.StepInit();
		// Moves the spawn outward by 20% of x and up 128, e.g. x 100 becomes 120.
		this.transform.AddPosX(this.transform.position.x * 0.2f);
		this.transform.AddPosY(128f);
		this.m_Nml.y = -1f;
		// m_Spd.z serves as scalar speed along m_Nml.
		this.m_Spd.z = 1.5f;
	}

	private void _StepMoveA()
	{
		base.AnmSetChk();
		this._MoveSub();
		// Speed eases down to 1. Once Anm3 is set it keeps dropping 0.01 per frame, and below 0.2
		// the step advances to 5.
		if (this.m_Spd.z > 1f)
		{
			this.m_Spd.z -= 0.01f;
		}
		if (base.ChkAtb(wgObjCharacter.AtbBit.Anm3))
		{
			this.m_Spd.z -= 0.01f;
			if (this.m_Spd.z < 0.2f)
			{
				base.Step0Inc();
			}
		}
	}

	private void _StepMoveB()
	{
		base.AnmSetChk();
		this._MoveSub();
		// The steer point climbs 2.5 per frame while speed grows by 0.05. The object is released
		// once both the point and the object are above 150.
		this.m_StartPos.y += 2.5f;
		this.m_Spd.z += 0.05f;
		if (this.m_StartPos.y > 150f && this.transform.position.y > 150f)
		{
			this.Release();
		}
	}

	private void _MoveSub()
	{
		Vector3 vector = this.m_StartPos;
		vector.x += GameMain.GetRandomFPM(8f);
		vector.y += GameMain.GetRandomFPM(8f);
		Vector3 vector2 = vector - this.transform.position;
		vector2.z = 0f;
		// The sign of the cross product's z says which side of the heading the target lies on. The
		// heading then rotates by about 0.0628 rad (3.6°), counterclockwise when z < 0 and
		// clockwise otherwise.
		Vector3 vector3 = Vector3.Cross(vector2.normalized, this.m_Nml);
		float num;
		float num2;
		if (vector3.z < 0f)
		{
			num = Mathf.Sin(0.06283186f);
			num2 = Mathf.Cos(0.06283186f);
		}
		else
		{
			num = Mathf.Sin(-0.06283186f);
			num2 = Mathf.Cos(-0.06283186f);
		}
		Vector3 nml = this.m_Nml;
		this.m_Nml.x = nml.x * num2 - nml.y * num;
		this.m_Nml.y = nml.x * num + nml.y * num2;
		// Renormalised so repeated rotation does not let rounding change the speed.
		this.m_Nml = this.m_Nml.normalized;
		this.transform.position += this.m_Nml * this.m_Spd.z;
	}
}
/// <summary>
/// Row enemy spawned by wgObjEnSt6_2AGen. In LUp and RUp modes it moves by m_Spd and shifts its
/// depth with world x.
/// </summary>
public class wgObjEnSt6_2A : wgObjEnemy
{
	public wgObjEnSt6_2AGen.Mode m_Mode;

	public GameObject m_Sub;

	private float m_StartLocalZ;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this._StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepDamage),
			new wgObjBase.StepDelegate(this._StepDead),
			new wgObjBase.StepDelegate(this._StepMove),
			new wgObjBase.StepDelegate(this._StepMove),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon)
		};
		base.Step0TblJumpEnemy(array);
	}

	private void _StepInit()
	{
		base.StepInit();
		this.m_StartLocalZ = this.transform.localPosition.z;
		// LUp goes to step 4 and RUp to step 5, both _StepMove. L and R keep whatever step
		// StepInit set.
		if (this.m_Mode == wgObjEnSt6_2AGen.Mode.LUp)
		{
			base.Step0Set(4);
		}
		if (this.m_Mode == wgObjEnSt6_2AGen.Mode.RUp)
		{
			base.Step0Set(5);
		}
	}

	/// <summary>
	/// Keeps drifting by m_Spd while dead.
	/// </summary>
	private void _StepDead()
	{
		this.transform.AddLocalPosX(this.m_Spd.x);
		this.transform.AddLocalPosY(this.m_Spd.y);
	}

	private void _StepWait()
	{
	}

	private void _StepMove()
	{
		base.AnmSetChk();
		this.transform.AddLocalPosX(this.m_Spd.x);
		this.transform.AddLocalPosY(this.m_Spd.y);
		if (this.m_Mode == wgObjEnSt6_2AGen.Mode.LUp)
		{
			// Depth changes 5 units per 256 of world x, e.g. x 128 gives start z minus 2.5 for
			// LUp. The object is released past x 256 on its exit side or above y 256.
			this.transform.SetLocalPosZ(this.m_StartLocalZ - this.transform.position.x * 5f / 256f);
			if (this.transform.position.x > 256f)
			{
				this.Release();
			}
		}
		if (this.m_Mode == wgObjEnSt6_2AGen.Mode.RUp)
		{
			this.transform.SetLocalPosZ(this.m_StartLocalZ + this.transform.position.x * 5f / 256f);
			if (this.transform.position.x < -256f)
			{
				this.Release();
			}
		}
		if (this.transform.position.y > 256f)
		{
			this.Release();
		}
	}
}
/// <summary>
/// Rises 0.5 per frame and drops back 1024 once above 512. It spawns one row of wgObjEnSt6_2A per
/// pass once it is above -384.
/// </summary>
public class wgObjEnSt6_2AGen : wgObjBase
{
	public enum Mode
	{
		LUp,
		L,
		RUp,
		R
	}

	/// <summary>
	/// Set after a row spawns. Cleared on wrap-around or while below -384, so each pass spawns at
	/// most once.
	/// </summary>
	private bool m_Gen;

	public wgObjEnSt6_2AGen.Mode m_Mode;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		this.transform.AddPosY(0.5f);
		Vector3 position = this.transform.position;
		if (position.y > 512f)
		{
			this.m_Gen = false;
			this.transform.AddPosY(-1024f);
		}
		if (this.transform.position.y > -384f)
		{
			if (!this.m_Gen)
			{
				this.m_Gen = true;
				// Eight spawns, i from -3 to 4, at (100i, 50i), mirrored in x for RUp; e.g. i -3
				// gives (-300,-150). Parenting carries them with the generator's rise.
				for (int i = -3; i < 5; i++)
				{
					Vector3 vector = new Vector3((float)(i * 100), (float)(i * 50), 0f);
					vector.x *= ((this.m_Mode != wgObjEnSt6_2AGen.Mode.RUp) ? 1 : -1);
					vector += this.transform.position;
					GameObject gameObject = base.ObjGen("ObjEnST62A", vector, 0);
					gameObject.transform.parent = this.transform;
					wgObjEnSt6_2A component = gameObject.GetComponent<wgObjEnSt6_2A>();
					component.m_Mode = this.m_Mode;
					// Only spawns 0 to 2 can enable m_Sub. That needs stage work 0 to be nonzero,
					// and either GetRandom(2) returning 0 or more than one starting player.
					if (GameMain.GetStageWork(0) != 0 && i >= 0 && i <= 2 && (GameMain.GetRandom(2) == 0 || GameMain.m_StartPlayerNum > 1))
					{
						component.m_Sub.SetActive(true);
					}
				}
			}
		}
		else
		{
			this.m_Gen = false;
		}
	}
}
public class wgObjEnSt6_2AShot : wgObjEnShot
{
	public override void _Init()
	{
		base._Init();
		// Targets ground height, and calls AllPlLookOut when created.
		this.m_TgtPos.y = StageRoot.Ground;
		GameMain.AllPlLookOut();
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this.StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepCommon)
		};
		base.Step0TblJumpEnemy(array);
	}
}
/// <summary>
/// Waits until inside the window |x| ≤ 140 and -50 ≤ y ≤ 70, then faces the nearest player and
/// fires. On each side it holds off while the matching ID object exists.
/// </summary>
public class wgObjEnSt6_2ASub : wgObjEnemy
{
	public wgObjEnSt6_2AGen.Mode m_Mode;

	public GameObject m_Sub;

	private const int ID_EnST62BL = 60200;

	private const int ID_EnST62BR = 60201;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this.StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepDamage),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this._StepWait),
			new wgObjBase.StepDelegate(this._StepAtk)
		};
		base.Step0TblJumpEnemy(array);
	}

	private void _StepWait()
	{
		base.AnmSetChk();
		if (base.AnmSync())
		{
			base.AnmSet(base.Step0());
			// Checked only at animation sync, after the wait animation restarts.
			if (Mathf.Abs(this.transform.position.x) <= 140f && this.transform.position.y <= 70f && this.transform.position.y >= -50f)
			{
				// 60200 blocks attacks from left of centre, 60201 from right of it; at exactly x 0
				// neither blocks.
				if (wgObjSys.GetIDObj(60200) != null && this.transform.position.x < 0f)
				{
					return;
				}
				if (wgObjSys.GetIDObj(60201) != null && this.transform.position.x > 0f)
				{
					return;
				}
				base.Muki2NearPlayer();
				base.Step0Inc();
			}
		}
	}

	private void _StepAtk()
	{
		base.AnmSetChk();
		if (base.ChkAtb(wgObjCharacter.AtbBit.Anm3))
		{
			base.ResetAtb(wgObjCharacter.AtbBit.Anm3);
			// Muzzle offset from the body, with x mirrored when the sprite is flipped.
			Vector3 vector = new Vector3(8f, 48f, -5f);
			vector.x *= ((!this.m_DFlagHRev) ? 1 : -1);
			vector += this.transform.position;
			GameObject gameObject = base.ObjGen("ObjEnST6_2AShot", vector, 0);
			wgObjEffect component = gameObject.GetComponent<wgObjEffect>();
			component.DFlagHRev = this.DFlagHRev;
		}
		if (base.AnmSync())
		{
			base.Step0Set(4);
		}
	}

	public override void GoDead()
	{
		base.GoDead();
		// Hides every direct child object on death.
		foreach (Transform transform in this.transform)
		{
			transform.gameObject.SetActive(false);
		}
	}
}
/// <summary>
/// While HP is between 0 and m_Dying, shows damaged sprites (offset 4) and spawns a single
/// ObjEffNew.
/// </summary>
public class wgObjEnSt6_2B : wgObjEnemy
{
	public wgObjEnSt6_2AGen.Mode m_Mode;

	public GameObject m_Sub;

	/// <summary>
	/// Never reset, so the effect spawns at most once per object.
	/// </summary>
	private bool isDmgEffGen;

	private float m_StartLocalZ;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this.StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepDamage),
			new wgObjBase.StepDelegate(this.StepDead),
			new wgObjBase.StepDelegate(this._StepStart),
			new wgObjBase.StepDelegate(this._StepUp)
		};
		base.Step0TblJumpEnemy(array);
		if (this.m_HP < this.m_Dying && this.m_HP > 0f)
		{
			if (!this.isDmgEffGen)
			{
				this.isDmgEffGen = true;
				GameObject gameObject = base.ObjGen("ObjEffNew", this.transform.position, 0);
				wgObjEffNew component = gameObject.GetComponent<wgObjEffNew>();
				component.SetPram(this, 0, Vector3.zero, Vector3.zero, 128, 0, 0, 0);
			}
			this.m_SpriteRenderer.m_SpriteNumOfs = 4;
		}
		else
		{
			this.m_SpriteRenderer.m_SpriteNumOfs = 0;
		}
	}

	private void _StepStart()
	{
		base.AnmSetChk();
		// Moves by m_Spd.y + 0.6 each frame. Once below -80, m_Spd.y halves every frame until
		// above -0.1; e.g. -4 needs six halvings to reach -0.0625.
		this.transform.AddPosY(this.m_Spd.y + 0.6f);
		if (this.transform.position.y < -80f)
		{
			base.Step1Set(1);
		}
		if (base.Step1() == 1)
		{
			this.m_Spd.y *= 0.5f;
			if (this.m_Spd.y > -0.1f)
			{
				base.Step0Inc();
			}
		}
	}

	private void _StepUp()
	{
		base.AnmSetChk();
		// Moves by m_Spd.y and returns to step 4 at animation sync.
		this.transform.AddPosY(this.m_Spd.y);
		if (base.AnmSync())
		{
			base.Step0Set(4);
		}
	}
}
/// <summary>
/// Snake head. It logs each local position while following a turn table. When the table runs out it
/// signals its segments to attack, then retraces the log backwards and releases itself.
/// </summary>
public class wgObjEnSt6_2C : wgObjEnemy
{
	private float m_Agl;

	private float m_AglSpd;

	private float m_AglTime;

	[NonSerialized]
	public int m_AglTblPos;

	[NonSerialized]
	public List<Vector3> m_PosList = new List<Vector3>();

	[NonSerialized]
	public int m_PosListIndex;

	private int[] m_AglTbl;

	[NonSerialized]
	private List<wgObjEnSt6_2CSub> m_ChiledList = new List<wgObjEnSt6_2CSub>();

	public const int ObjInterval = 12;

	/// <summary>
	/// Signed frame counts: the sign sets turn direction and the size sets how many frames to turn
	/// 0.02π per frame. Table 0 sums to 166, so 166/12 gives 13 segments.
	/// </summary>
	private static int[][] AglTbl = new int[][]
	{
		new int[]
		{
			60,
			-52,
			24,
			-30
		},
		new int[]
		{
			-30,
			30,
			-44,
			20,
			-20
		},
		new int[]
		{
			40,
			-40,
			40,
			-20,
			50
		},
		new int[]
		{
			50,
			-40,
			40,
			-20
		}
	};

	public override void _Init()
	{
		base._Init();
		// Reparents to the object with ID 500, which must exist.
		this.transform.parent = wgObjSys.GetIDObj(500).gameObject.transform;
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this._StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepDamage),
			new wgObjBase.StepDelegate(this.StepDead),
			new wgObjBase.StepDelegate(this._StepMove),
			new wgObjBase.StepDelegate(this._StepAtk),
			new wgObjBase.StepDelegate(this._StepBack)
		};
		base.Step0TblJumpEnemy(array);
	}

	private void _StepInit()
	{
		base.StepInit();
		this.m_AglTbl = wgObjEnSt6_2C.AglTbl[GameMain.GetRandom(4)];
		// Heading in half-turns, starting ±0.5 (straight down) with the sign opposite the first
		// entry.
		this.m_Agl = ((this.m_AglTbl[0] > 0) ? -0.5f : 0.5f);
		int num = 0;
		for (int i = 0; i < this.m_AglTbl.Length; i++)
		{
			num += Mathf.Abs(this.m_AglTbl[i]);
		}
		int num2 = num / 12;
		for (int j = 0; j < num2; j++)
		{
			GameObject gameObject = base.ObjGen("ObjEnST62CSub", this.transform.position, 0);
			// Segments share the head's parent instead of being its children, so they move only
			// through the path log.
			gameObject.transform.parent = this.transform.parent;
			wgObjEnSt6_2CSub component = gameObject.GetComponent<wgObjEnSt6_2CSub>();
			component.m_Parent = this;
			component.m_Index = j;
			this.m_ChiledList.Add(component);
		}
	}

	private void _StepMove()
	{
		base.AnmSetChk();
		// Logged before moving, so the segments replay positions the head has already held.
		this.m_PosList.Add(this.transform.localPosition);
		if (this.m_AglTime == 0f)
		{
			if (this.m_AglTblPos >= this.m_AglTbl.Length)
			{
				base.Step0Inc();
				return;
			}
			this.m_AglTime = (float)Mathf.Abs(this.m_AglTbl[this.m_AglTblPos]);
			this.m_AglSpd = Mathf.Sign((float)this.m_AglTbl[this.m_AglTblPos]) * 0.02f;
			this.m_AglTblPos++;
		}
		this.m_Agl += this.m_AglSpd;
		// Speed 2 along the heading; x is mirrored when the head starts right of centre.
		this.m_Spd.x = Mathf.Cos(this.m_Agl * 3.1415927f) * 2f;
		this.m_Spd.y = -Mathf.Sin(this.m_Agl * 3.1415927f) * 2f;
		this.transform.AddLocalPosX(this.m_Spd.x * ((this.m_StartPos.x <= 0f) ? 1 : -1));
		this.transform.AddLocalPosY(this.m_Spd.y);
		// Whole counts from the table make the exact comparison with 0 above reliable.
		this.m_AglTime -= 1f;
		this.m_PosListIndex++;
	}

	private void _StepAtk()
	{
		base.AnmSetChk();
		if (base.ChkAtb(wgObjCharacter.AtbBit.Anm3))
		{
			base.ResetAtb(wgObjCharacter.AtbBit.Anm3);
			for (int i = 0; i < this.m_ChiledList.Count; i++)
			{
				// Segment i starts its attack 4i frames after the signal.
				this.m_ChiledList[i].m_Wait = i * 4;
				this.m_ChiledList[i].Step0Set(5);
			}
		}
		if (base.AnmSync())
		{
			base.Step0Inc();
		}
	}

	private void _StepBack()
	{
		// Retraces two log entries per frame and releases when the index reaches exactly 0.
		this.m_PosListIndex -= 2;
		if (this.m_PosListIndex == 0)
		{
			this.Release();
			return;
		}
		this.transform.SetLocalPosX(this.m_PosList[this.m_PosListIndex].x);
		this.transform.SetLocalPosY(this.m_PosList[this.m_PosListIndex].y);
	}

	/// <summary>
	/// Segment i plays its death animation for 30 + 4i frames, then goes to step 3.
	/// </summary>
	public override void GoDead()
	{
		base.GoDead();
		for (int i = 0; i < this.m_ChiledList.Count; i++)
		{
			this.m_ChiledList[i].m_Wait = i * 4 + 30;
			this.m_ChiledList[i].Step0Set(6);
		}
	}
}
/// <summary>
/// Body segment of wgObjEnSt6_2C. It replays the head's logged path 12(m_Index+1) entries behind
/// and alternates between two animations by parity.
/// </summary>
public class wgObjEnSt6_2CSub : wgObjEnemy
{
	public int m_Index;

	public int m_Wait;

	public wgObjEnSt6_2C m_Parent;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		wgObjBase.StepDelegate[] array = new wgObjBase.StepDelegate[]
		{
			new wgObjBase.StepDelegate(this.StepInit),
			new wgObjBase.StepDelegate(this.StepCommon),
			new wgObjBase.StepDelegate(this.StepDamage),
			new wgObjBase.StepDelegate(this.StepDead),
			new wgObjBase.StepDelegate(this._StepMove),
			new wgObjBase.StepDelegate(this._StepAtk),
			new wgObjBase.StepDelegate(this._StepDead)
		};
		base.Step0TblJumpEnemy(array);
		if (this.m_Parent)
		{
			// Renders with the head's current material.
			base.GetComponent<MeshRenderer>().material = this.m_Parent.GetComponent<MeshRenderer>().material;
		}
	}

	private void _StepMove()
	{
		if (this.m_Parent == null)
		{
			return;
		}
		// (m_Index + 1) & 1 picks the variant: index 0 adds 1, index 1 adds 0.
		base.AnmSetChk(base.Step0() + (this.m_Index + 1 & 1));
		// E.g. segment 0 with the head at index 20 reads entry 8. Until there is enough history
		// the segment stays where it spawned.
		int num = this.m_Parent.m_PosListIndex - (this.m_Index + 1) * 12;
		if (num >= 0)
		{
			this.transform.SetLocalPosX(this.m_Parent.m_PosList[num].x);
			this.transform.SetLocalPosY(this.m_Parent.m_PosList[num].y);
		}
	}

	private void _StepAtk()
	{
		// After the stagger delay, plays attack animation 6 or 7 only when |x| < 180, then returns
		// to step 4 in either case.
		this.m_Wait--;
		if (this.m_Wait <= 0)
		{
			if (Mathf.Abs(this.transform.position.x) < 180f)
			{
				base.AnmSetChk(6 + (this.m_Index + 1 & 1));
			}
			base.Step0Set(4);
		}
	}

	/// <summary>
	/// Plays death animation 8 or 9 until the wait runs out, then hands over to the step-3 entry.
	/// </summary>
	private void _StepDead()
	{
		base.AnmSetChk(8 + (this.m_Index + 1 & 1));
		this.m_Wait--;
		if (this.m_Wait <= 0)
		{
			base.Step0Set(3);
		}
	}
}
/// <summary>
/// Moves up by m_ScrollSpd each frame. When looping, it drops back 512 after passing 512, which
/// only handles upward motion.
/// </summary>
public class wgObjEnSt6_2Scroll : wgObjEnemy
{
	public float m_ScrollSpd;

	public bool m_isLoop = true;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		this.transform.AddPosY(this.m_ScrollSpd);
		if (this.m_isLoop && this.transform.position.y > 512f)
		{
			this.transform.AddPosY(-512f);
		}
	}
}
