/*
 * Runs the in-game scene as one controller. OnEnable stores the instance in _GameMain, and most
 * static helpers forward to it or return a default when it is absent. _Init spawns one player
 * object per occupied PlayerInfo slot, and _PriStep advances SystemTimer, the horizontal scroll
 * and the screen-size mode. _Step drives the stage timer, forced boss kills, stage-clear cleanup,
 * quake, flash and the bar fade. Static state such as PlayerInfo, scores, stage-clear flags and
 * difficulty outlives the scene and is reset through the chain InitGame, InitContine, InitStage,
 * InitArea, where each level resets its own data and then calls the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using wgUtility;
using wgUtility.wgCollection;
using wgGame;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using gedanlevel;

public class GameMain : wgObjBase
{
	public enum DISP_PRI : int
	{
		Score				= -40,
		GetItem				= -30,
		Bomber				= -25,
		EnShotCursor		= -20,
		EnShotLand			= -10,
		Player				= 0,
		PlDrone				= 2,
		PlMuzzle			= 10,
		Strike				= 20,
		PlShot				= 28,
		PlCursor			= 30,
		ScoreChip			= 32,
		Item				= 34,
		PlShotLand			= 36,
		ItemCarrier			= 38,
		EnShot				= 40,
		StrikeDead			= 45,
		EnNear				= 50,
		Shadow				= 55,

		BGAFront			= 75,
		BGA					= 100,
		BGABack				= 125,

		BGBFront			= 175,
		BGB					= 200,
		BGBBack				= 225,
	}

	public enum Mode
	{
		Org					= 0,
		Org1_15				= 1,
		Wide				= 2,
		Wide1_15			= 3,
		ACWide				= 4,
		ACWide1_15			= 5,
	}

	public enum ChrIndex
	{
		Non					= 0,
		Clint				= 1,
		Annie				= 2,
		Dolis				= 3,
		Bullet				= 4,
	}

	public enum STAGE_CLEAR_TYPE
	{
		Time,
		Boss,
	}

	public enum StageIndex
	{
		Non					= 0,
		St1					= 1,
		St2					= 2,
		St3					= 3,
		St4					= 4,
		St5					= 5,
		St6					= 6,
		St7					= 7,
		St8					= 8,
	}

	public enum TrophyIndex
	{
		St1Boss					= 0,
		St2Boss					= 1,
		St3Boss					= 2,
		St4Boss					= 3,
		St5Boss					= 4,
		St6Boss					= 5,
		St7Boss					= 6,
		St8Boss					= 7,
		NoContinueEasy			= 8,
		NoContinueAllEasy		= 9,
		NoContinueNormal		= 10,
		NoContinueAllNormal		= 11,
		NoContinueHard			= 12,
		NoContinueAllHard		= 13,
		ColorCompClint			= 14,
		ColorCompAnnie			= 15,
		ColorCompDoris			= 16,
		ColorCompBullet			= 17,
	}

	/// <summary>
	/// Save-data record for one leaderboard slot, filled by EntryScore; the arrays hold one entry
	/// per player slot (4), per cleared stage (6), and two rank and date pairs that EntryScore
	/// zeroes.
	/// </summary>
	[System.Serializable]
	public class ScoreEntry
	{
		public ChrIndex			[]m_Character			= new ChrIndex[4];
		public int				[]m_CharacterCol		= new int[4];
		public bool				m_Registrable;
		public int				m_Score;
		public int				m_ClearCount;
		public int				[]m_ClearOrder			= new int[6];
		public int				m_SingleDifficulty;
		public int				m_MultiPlayerNum;
		public int				[]m_Ranks				= new int[2];
		public ulong			[]m_RecordDates			= new ulong[2];
	}

	/// <summary>
	/// Per-slot player state kept in the static m_PlayerInfo array, so it survives scene loads; the
	/// static Init methods of GameMain call the matching method here for all four slots.
	/// </summary>
	public class PlayerInfo
	{
		public ChrIndex					m_ChrIndex;
		public int						m_Color;
		public ScrambleInt				m_Score				= new ScrambleInt(0);
		public int						m_ScoreBackUp;
		public ScrambleInt				m_Zanki				= new ScrambleInt(2);
		public int						m_Bomb				= 3;
		public float					m_GatlingVal;
		public bool						isGatlingMode;
		public wgObjPlayer.GunType		m_GunType;
		public int						m_Bullet;
		public bool						isGameOver;

		public void	InitGame()
		{
			// Resets shared statics as well as this slot, so calling it for any slot clears the
			// stage-clear table for every player.
			StageSelect.m_CylinderAgl	= 0;
			m_GatlingVal			= 0;

			wgObjEnemy.m_ItemCount	= 0;

			// データ削除
			for(int i = 0 ; i < isStageClear.Length ; i++)
			{
				isStageClear[i]	= false;
			}
		}
		public void InitContine()
		{
			m_Score				= new ScrambleInt(0);
			m_ScoreBackUp		= 0;
			isGameOver			= false;
			// Starting spare lives depend on the static difficulty: 4 at difficulty 0, otherwise
			// 2.
			m_Zanki				= new ScrambleInt((m_GameDifficulty == 0) ? 4 : 2);
			m_Bomb				= 3;

			wgObjEnemy.m_ItemCount	= 0;
		}
		public void InitStage()
		{
			m_GunType			= wgObjPlayer.GunType.Normal;
			m_Bullet			= 0;
		}
		public void InitArea()
		{
			// Leaving an area while gatling mode is on keeps half the gauge, so 40 becomes 20;
			// otherwise the gauge carries over unchanged.
			if(isGatlingMode)
			{
				m_GatlingVal	*= 0.5f;
			}
			isGatlingMode		= false;
		}
		public void InitRestart()
		{
		}
		/// <summary>
		/// Spends one life and returns false while any remain; at zero lives it marks this slot
		/// game over and returns true instead.
		/// </summary>
		public bool	DecZanki()
		{
			if((int)m_Zanki > 0)
			{
				m_Zanki--;
				return false;
			}
			isGameOver			= true;
			return true;
		}
		/// <summary>
		/// Returns true only when a bomb was actually taken from the stock.
		/// </summary>
		public bool	DecBomber()
		{
			if(m_Bomb > 0)
			{
				m_Bomb--;
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Filled lazily by GetPlayerInfo; the index is the player slot, 0 to 3.
	/// </summary>
	static private PlayerInfo		[]m_PlayerInfo		= new PlayerInfo[4];

	/// <summary>
	/// Logical screen width and height and the on-screen display width; _PriStep overwrites all
	/// three every frame from mode, so these initial values apply only before the first step.
	/// </summary>
	[HideInInspector] static public int			ScrW				= 426;
	[HideInInspector] static public int			ScrH				= 270;
	[HideInInspector] static public int			DspW				= 426;
	[HideInInspector] static public int			SystemTimer;
	[HideInInspector] static public int			m_StartSceneNum;

	public GameObject				m_PlayerPrefabClint;
	public GameObject				m_PlayerPrefabAnnie;
	public GameObject				m_PlayerPrefabDolis;
	public GameObject				m_PlayerPrefabBullet;
	public Camera					m_MainCam;

	public wgObjCamera				m_SubCam;

	public Camera					m_BarCam;

	public wgObjGameOver			m_ObjGameOver;
	public MeshRenderer				m_ScreenFlash;
	[System.NonSerialized] public bool						m_StageClear;

	[HideInInspector] public int	m_BossCount			= 0;
	[HideInInspector] public int	m_ClearCount		= 0;
	[HideInInspector] public int	m_SceneNum			= 0;
	[HideInInspector] public STAGE_CLEAR_TYPE	m_StageClearType	= STAGE_CLEAR_TYPE.Time;

	public static bool				m_isNoMiss			= false;
	public SFCPixelBloom			m_SFCPixelBloom;

	public GameObject				_RenderMesh;

	[HideInInspector] public int	m_StageFadeType;
	[System.NonSerialized] public bool						m_GutsFlag;
	[System.NonSerialized] public int						m_GameRank;
	[System.NonSerialized] public int						m_UserCount;
	[System.NonSerialized] public int						m_StageIndex;
	[System.NonSerialized] public int						m_AriaIndex;
	[HideInInspector] public float	m_StageFadeVal;
	[System.NonSerialized] public Vector3					m_BillWind;

	public BarBase					m_BarBase;
	public wgObjPlayer				[]m_Players;
	public wgObjBG					[]_BGArray;

	public GameObject				_SoundPrefab;

	[HideInInspector] public static GameMain		_GameMain;
	[HideInInspector] public static PrefavCollection_old	_AssetCollection;
	[HideInInspector] public static Transform		_MainBGTransform;

	public RenderTexture			_RenderTexture;
	public RenderTexture			_RenderTextureWide;
	public RenderTexture			_RenderTextureAC;
	private Common.InputManager		m_Input = new Common.InputManager ();

	public PrefabCollect			m_PrefabCollect;
	public MaterialCollection		m_MaterialCollection;
	public SpriteCollection			m_SpriteCollection;

	private bool					m_GameTimerEnable;
	/// <summary>
	/// Stage countdown; _Step subtracts DGameTimeSpd each step, so a full 100 lasts 10900 steps
	/// when nothing else shortens it.
	/// </summary>
	private float					m_GameTimer			= 100;
	const float						DGameTimeSpd		= 1.0f / 109.0f;
	public const int				ReplayPlaySec		= 30;
	public const int				ReplayRecordSec		= 40;

	public ReplayData				[]m_ReplayData;
	/// <summary>
	/// Frame index into the replay key arrays, advanced only by _Step during the title demo.
	/// </summary>
	int								ReplayFrame;

	public ChrIndex					m_DebugPlayerChr;
	[SerializeField][Range(0,7)] public int m_DebugPlayerCol;
	bool							m_PadActive;
	bool							m_ForceBossClear;
	public Vector3					m_ScrollPos;
	public const float				DGatlingPix			= 56;
	int								m_ScreenFlashFrame;
	int								m_ScreenFlashCount;
	Vector3							m_ScreenFlashColor;
	public Mode						mode				= Mode.Org;
	int								m_QuakeTime;

	int								[]m_StageWork;
	static bool						isGameOver;
	static bool						m_isNewEffect;
	public static bool				isInGame;

	public static bool				isTitleDemo;

	bool							m_isCancel;
	static System.Random			m_Random;

	static wgObjSys.CrawObjectFunc	m_BossClearFunc;
	static wgObjSys.CrawObjectFunc	m_EnemyClearFunc;
	static wgObjSys.CrawObjectFunc	m_EnShotClearFunc;

	public static bool				isReplayRecMode;
	public static bool				m_isContinue;
	public static int				m_GameDifficulty	= 0;
	public static bool				[]isStageClear		= new bool[8];
	public static int				m_StartPlayerNum	= 0;
	public static int				m_StageClearCount	= 0;
	public static int				[]m_StageClearOrder	= new int[6];
	public static ScrambleInt		m_TotalScore		= new ScrambleInt(0);
	public static ScrambleInt		m_TotalPlayerStock	= new ScrambleInt(0);
	public static int				m_StageClearBonus;
	public static int				m_StageItemBonus;
	public static int				m_TotalScoreBackUp;

	public static bool				m_isEnding			= false;

	/// <summary>
	/// One route of six stages per difficulty row as labelled; every route starts at stage 1 and
	/// ends at stage 8.
	/// </summary>
	public static StageIndex		[][]StageList		= new StageIndex[][]
	{
		new StageIndex[]							// 0:easy
		{
			StageIndex.St1,
			StageIndex.St2,
			StageIndex.St3,
			StageIndex.St4,
			StageIndex.St5,
			StageIndex.St8,
		},
		new StageIndex[]							// 1:normal
		{
			StageIndex.St1,
			StageIndex.St3,
			StageIndex.St4,
			StageIndex.St5,
			StageIndex.St6,
			StageIndex.St8,
		},
		new StageIndex[]							// 2:hard
		{
			StageIndex.St1,
			StageIndex.St4,
			StageIndex.St5,
			StageIndex.St6,
			StageIndex.St7,
			StageIndex.St8,
		},
		new StageIndex[]							// 3:revive
		{
			StageIndex.St1,
			StageIndex.St4,
			StageIndex.St5,
			StageIndex.St6,
			StageIndex.St7,
			StageIndex.St8,
		}
	};

	public static int				[][]StageBonus		= new int[][]
	{
		new int[]
		{
			30000, 30000, 30000, 30000
		},
		new int[]
		{
			50000, 60000, 70000, 80000,
		},
		new int[]
		{
			70000, 80000, 90000, 100000,
		},
		new int[]
		{
			80000, 100000, 100000, 120000,
		},
		new int[]
		{
			80000, 100000, 120000, 150000,
		},
		new int[]
		{
			100000, 120000, 150000, 180000,
		},
		new int[]
		{
			120000, 150000, 180000, 200000,
		},
		new int[]
		{
			300000, 300000, 300000, 300000,
		},
	};


	[HideInInspector] public int	m_OldCenterX = 176;
	[HideInInspector] public int	m_OldCenterY = 96;
	[HideInInspector] public float	m_StageFadeSpd = -0.02f;
	/// <summary>
	/// Vertical camera offsets for quakes; UpdateQuake indexes these 32 entries with the remaining
	/// quake time masked to 0..31.
	/// </summary>
	float[]							QuakeTbl	= {
		1,2,1,0, 3,2,1,0, 3,2,1,0, 4,1,2,0, 3,2,1,0, 5,1,3,0, 3,2,1,0, 6,3,1,0,
	};

	public void		WriteReplayKey(int PlIndex, int Lev, int Trg)
	{
	}

	/// <summary>
	/// Reads the demo selected by Title.m_DemoNum, so demo 1 uses m_ReplayData[0]; past the end of
	/// the 1P key array it returns 0, and that 1P length also bounds the 2P reads.
	/// </summary>
	public int ReadReplayKeyLev(int PlIndex)
	{
		if(ReplayFrame >= m_ReplayData[Title.m_DemoNum - 1].m_ReplayKey1P.Length)
		{
			return 0;
		}
		if(PlIndex == 0)
		{
			return m_ReplayData[Title.m_DemoNum - 1].m_ReplayKey1P[ReplayFrame].lev;
		}
		return m_ReplayData[Title.m_DemoNum - 1].m_ReplayKey2P[ReplayFrame].lev;
	}
	/// <summary>
	/// Same lookup as ReadReplayKeyLev, returning the trigger value instead of the level.
	/// </summary>
	public int ReadReplayKeyTrg(int PlIndex)
	{
		if(ReplayFrame >= m_ReplayData[Title.m_DemoNum - 1].m_ReplayKey1P.Length)
		{
			return 0;
		}
		if(PlIndex == 0)
		{
			return m_ReplayData[Title.m_DemoNum - 1].m_ReplayKey1P[ReplayFrame].trg;
		}
		return m_ReplayData[Title.m_DemoNum - 1].m_ReplayKey2P[ReplayFrame].trg;
	}
	/// <summary>
	/// Publishes this instance as _GameMain, which the static accessors depend on, and reseeds the
	/// generator; when an object named Common exists, the scene's own main camera is switched off.
	/// </summary>
	void OnEnable()
	{
		_GameMain			= this;
		_AssetCollection	= GetComponent<PrefavCollection_old>();
		if(_BGArray.Length > 0 && _BGArray[0])
		{
			_MainBGTransform	= _GameMain._BGArray[0].transform;
		}

		m_Random			= new System.Random(0);
		if(GameObject.Find("Common"))
		{
			m_MainCam.enabled	= false;
		}
	}
	public override void _Init()
	{
		SystemTimer			= 0;
		// Four scratch ints for GetStageWork and SetStageWork, cleared at each scene init.
		m_StageWork			= new int[4];

		base._Init();
		m_SceneNum			= m_StartSceneNum;

		m_UserCount						= 0;
		for(int i = 0 ; i < 4 ; i++)
		{
			if(GetPlayerInfo(i).m_ChrIndex != ChrIndex.Non)
			{
				m_UserCount++;
			}
		}

		// X spawn offsets, with the row chosen by user count minus one and the column by slot;
		// with two users, slots 0 and 1 start at -40 and 40.
		int[][]		OfsTbl			= new int[][]
		{
			new int[]
			{
				0,0,0,0,
			},
			new int[]
			{
				-40,40,0,0,
			},
			new int[]
			{
				0,80,-80,0,
			},
			new int[]
			{
				-40,40,-120,120,
			},
		};

		// Ordered to match ChrIndex, so a character maps to Prefabs[ChrIndex - 1]; Annie (2) uses
		// index 1.
		GameObject[]	Prefabs		= new GameObject[]
		{
			m_PlayerPrefabClint,
			m_PlayerPrefabAnnie,
			m_PlayerPrefabDolis,
			m_PlayerPrefabBullet,
		};

		// When no slot has a character, slot 0 falls back to the inspector debug character and
		// color, and one user is counted.
		if(m_UserCount == 0)
		{
			GetPlayerInfo(0).m_ChrIndex	= m_DebugPlayerChr;
			GetPlayerInfo(0).m_Color	= m_DebugPlayerCol;
			m_UserCount					= 1;
		}

		// ゲームランクの設定
		if(m_StartPlayerNum > 1)
		{
			// Multiplayer rank starts at 0, 2 or 4 for 2, 3 or 4 players, and single play uses the
			// difficulty; each cleared stage adds one and the total is capped at 7, so 3 players
			// with 2 clears gives 4.
			m_GameRank						= (m_StartPlayerNum - 2) * 2;
		}
		else
		{
			m_GameRank						= m_GameDifficulty;
		}
		m_GameRank							+= m_StageClearCount;
		if(m_GameRank > 7)
		{
			m_GameRank						= 7;
		}

		// During the ending no players are spawned and the bar UI is hidden.
		if(m_isEnding)
		{
			m_BarBase.gameObject.SetActive(false);
		}
		else
		{
			for(int i = 0 ; i < 4 ; i++)
			{
				PlayerInfo						pi;
				wgObjPlayer						p;
				GameObject						pl;

				pi								= GetPlayerInfo(i);
				if(pi.m_ChrIndex != ChrIndex.Non)
				{
					pl								= Instantiate(Prefabs[(int)(pi.m_ChrIndex) - 1], Vector3.zero, Quaternion.identity);
					p								= pl.GetComponent<wgObjPlayerBase>().m_Player;
					p.m_PlIndex						= i;
					p.transform.SetPosX(OfsTbl[m_UserCount - 1][i]);
				}
			}

			for(int i = 0 ; i < 4 ; i++)
			{
				m_BarBase.GetBarPlayer(i).InitBar();
			}
			// InitPlayers must come after spawning because it builds m_Players from the objects
			// the Player crawl finds.
			InitPlayers();
			InitArea();
		}

		// Bloom follows the saved effect choice that InitGame captured in m_isNewEffect.
		m_SFCPixelBloom.enabled			= isNewEffect;
	}
	/// <summary>
	/// Ends the title demo: it fades sound and screen, waits until Common reports the fade
	/// finished, stops StartSeq, then loads Title half a second later.
	/// </summary>
	public IEnumerator	GoTitletSeq()
	{
		SoundManager.StopAll(0.5f);
		Common.SubFadeOut(0.25f);
		while(!Common.FadeSync())
		{
			yield return null;
		}
		StopCoroutine("StartSeq");
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("Title");

		yield return null;
	}

	public override void _Step()
	{
		// The title demo runs only until any direction, cancel or submit input, or until 1800
		// replay frames pass; m_isCancel makes the return sequence start once.
		if(isTitleDemo)
		{
			ReplayFrame++;

			if(Common.TrgLeft || Common.TrgRight || Common.TrgUp || Common.TrgDown || Common.TrgCancel || Common.TrgSubmit || ReplayFrame > 1800)
			{
				if(!m_isCancel)
				{
					m_isCancel	= true;
					StartCoroutine("GoTitletSeq");
				}
			}
		}

		UpdateQuake();

		if(m_GameTimerEnable && !m_StageClear)
		{
			m_GameTimer		-= DGameTimeSpd;
			if(m_GameTimer < 9)
			{
				// Below 9 the warning sound plays when the masked SystemTimer is 0. Mask 63 gives
				// one play every 64 frames; at 4 or less, mask 47 lets bit 4 vary, giving two
				// plays per 64 frames, at 0 and 16.
				if((SystemTimer & ((m_GameTimer <= 4)? 47: 63)) == 0)
				{
					SoundManager.StartSound(16442);
				}
			}
			// Running out of time counts as clearing the stage, and the timer is clamped to 0
			// before SetTimer below shows it.
			if(m_GameTimer <= 0)
			{
				StageClear();
				m_GameTimer		= 0;
			}
		}
		if(m_ForceBossClear)
		{
			// In stage index 5, area 0, the forced clear also ends the stage at once, and this
			// repeats each step until m_StageClear resets the flag.
			if(m_StageIndex == 5 && m_AriaIndex == 0)
			{
				StageClear();
				m_ClearCount	= 0;			// Boss戦クリア時はハイウェイ１つをクリア扱いにしない
			}
			int			Pri;
			wgObjSys.CrawObjectFunc Func;
			Pri				= 1 << (int)wgObjSys.OBJ_STAGE.Enemy;
			// The delegate is built once and cached in a static field. It deals 1000 damage to
			// enemies that are bosses or wgObjEnSt6_1D and not already Clear-flagged, and returns
			// false for every object.
			if(m_BossClearFunc == null)
			{
				m_BossClearFunc = delegate (wgObjBase wgObj, object Data) {
					wgObjEnemy	obj;
					wgObjEnSt6_1D	obj2;
					obj			= wgObj as wgObjEnemy;
					if(obj == null)
					{
						return false;
					}
					if(obj.ChkAtb(wgObjCharacter.AtbBit.Clear))
					{
						return false;
					}
					obj2		= wgObj as wgObjEnSt6_1D;
					if(obj2 == null && !obj.ChkAtb(wgObjCharacter.AtbBit.Boss))
					{
						return false;
					}
					obj.SetDamage(null, 1000, wgObjCharacter.AtbBit.Init);
					return false;
				};
			}
			Func			= m_BossClearFunc;
			wgObjSys.CrawObject(Pri, Func);
		}
		UpdateScreenFlash();

		m_BarBase.SetTimer(m_GameTimer);

		// Once the stage is cleared, every step also kills the remaining enemies and enemy shots
		// and cancels a pending forced boss clear.
		if(m_StageClear)
		{
			m_ForceBossClear	= false;
			AllClearEnemy();
			AllClearEnShot();
		}
		// The fade runs inside a process queued for the Guage stage. It moves m_StageFadeVal
		// toward 1 or 0 by m_StageFadeSpd and sets the speed to 0 on arrival, which is what
		// ChkFadeSync waits for; the default speed of -0.02 with a value of 0 settles at once.
		wgObjSys.AddProcess(wgObjSys.PROCESS_STAGE.Guage, () => 
		{
			if(m_StageFadeSpd > 0)
			{
				m_StageFadeVal	+= m_StageFadeSpd;
				if(m_StageFadeVal >= 1.0f)
				{
					m_StageFadeVal	= 1.0f;
					m_StageFadeSpd	= 0.0f;
				}
			}
			if(m_StageFadeSpd < 0)
			{
				m_StageFadeVal	+= m_StageFadeSpd;
				if(m_StageFadeVal <= 0.0f)
				{
					m_StageFadeVal	= 0.0f;
					m_StageFadeSpd	= 0.0f;
				}
			}
			m_BarBase.SetStageFade(m_StageFadeType, m_StageFadeVal);
			m_BarBase.AllReflesh();
		});
	}
	public override void _PriStep()
	{
		base._PriStep();

		// SystemTimer counts steps and sets the cadence of the timer warning in _Step.
		SystemTimer++;

		Camera			cam			= m_MainCam;
		// The scroll follows the negated centre of the live players by at most 1 unit per step and
		// is clamped to half the map width beyond the screen; if MapW were 512 with ScrW 256, the
		// range would be -128..128.
		if(ChkPadActive() && !ChkGameOverAll())
		{
			float			CenterX;
			CenterX			= -GetPlayerCenterX();
			if(m_ScrollPos.x > CenterX)
			{
				m_ScrollPos.x	-= 1;
				if(m_ScrollPos.x < -(StageRoot.MapW - ScrW) * 0.5f)
				{
					m_ScrollPos.x	= -(StageRoot.MapW - ScrW) * 0.5f;
				}
			}
			if(m_ScrollPos.x < CenterX)
			{
				m_ScrollPos.x	+= 1;
				if(m_ScrollPos.x > (StageRoot.MapW - ScrW) * 0.5f)
				{
					m_ScrollPos.x	= (StageRoot.MapW - ScrW) * 0.5f;
				}
			}
		}

		MeshRenderer	mr			= _RenderMesh.GetComponent<MeshRenderer>();

		// Mode is applied every step, so a runtime change shows on the next frame; the 1_15
		// variants keep the logical width but widen DspW (256 to 288), stretching the image
		// horizontally.
		switch(mode)
		{
			case Mode.Org:
				ScrW						= 256;
				ScrH						= 216;
				DspW						= 256;
				break;
			case Mode.Org1_15:
				ScrW						= 256;
				ScrH						= 216;
				DspW						= 288;
				break;
			case Mode.Wide:
				ScrW						= 342;
				ScrH						= 216;
				DspW						= 342;
				break;
			case Mode.Wide1_15:
				ScrW						= 342;
				ScrH						= 216;
				DspW						= 384;
				break;
			case Mode.ACWide:
				ScrW						= 426;
				ScrH						= 270;
				DspW						= 426;
				break;
			case Mode.ACWide1_15:
				ScrW						= 426;
				ScrH						= 270;
				DspW						= 480;
				break;
		}

		// The orthographic size uses integer division, so 216 gives 108 and 270 gives 135.
		cam.orthographicSize	= ScrH / 2;
		_RenderMesh.transform.localScale							= new Vector3(DspW, ScrH, 0);
		// The render texture is treated as 426x270, and the visible ScrW x ScrH area is cropped
		// from its centre; in Wide mode the scale is 342/426 ≈ 0.80 by 216/270 = 0.8, and the
		// offset is 42/426 ≈ 0.099 by 27/270 = 0.1.
		mr.material.mainTextureScale								= new Vector2((float)ScrW / 426.0f, (float)ScrH / 270.0f);
		mr.material.mainTextureOffset								= new Vector2(0.5f * (426.0f - ScrW) / 426.0f, 0.5f * (270.0f - ScrH) / 270.0f);
	}
	/// <summary>
	/// Forwards to the first background layer; returns 0 when there is no GameMain or no
	/// background.
	/// </summary>
	public static int		BGBreak(Vector3 WorldPos, wgObjPlayer Player)
	{
		if(!_GameMain)
		{
			return 0;
		}
		if(_GameMain._BGArray == null)
		{
			return 0;
		}
		if(_GameMain._BGArray.Length == 0)
		{
			return 0;
		}
		return _GameMain._BGArray[0].BreakCell(WorldPos, Player, true);
	}
	/// <summary>
	/// Reseeding with 0 restarts the same sequence, so the same calls after each InitArea give
	/// identical draws.
	/// </summary>
	static public void		InitRandom()
	{
		m_Random		= new System.Random(0);
	}
	/// <summary>
	/// Keeps the low 16 bits, giving 0 to 65535.
	/// </summary>
	static public int		GetRandom()
	{
		return m_Random.Next() & 0xffff;
	}
	/// <summary>
	/// Truncates GetRandomF, giving 0 to Val - 1 for a positive Val; Val 3 yields 0, 1 or 2.
	/// </summary>
	static public int		GetRandom(int Val)
	{
		return (int)GetRandomF(Val);
	}
	/// <summary>
	/// The result lies in [0, Val) because the 16-bit value is divided by 65536.
	/// </summary>
	static public float		GetRandomF(float Val = 1.0f)
	{
		return Val * (float)((m_Random.Next() & 0xffff) / 65536.0f);
	}
	/// <summary>
	/// Divides by 65535, so both ends, -Val and Val, can occur.
	/// </summary>
	static public float		GetRandomFPM(float Val = 1.0f)
	{
		return Val * (float)(2.0f * ((m_Random.Next() & 0xffff) / 65535.0f) - 1.0f);
	}
	/// <summary>
	/// Rebuilds m_Players from every wgObjPlayer in the Player stage, in the order the crawl visits
	/// them.
	/// </summary>
	private void			InitPlayers()
	{
		List<wgObjPlayer>		_PlList	= new List<wgObjPlayer>();
		{
			wgObjSys.CrawObject(1 << (int)wgObjSys.OBJ_STAGE.Player, (wgObjBase wgObj, object Data) => {
				wgObjPlayer		pl;
				pl				= wgObj as wgObjPlayer;
				if(pl == null)
				{
					return false;
				}

				_PlList.Add(pl);

				return false;
			});
		}
		m_Players				= new wgObjPlayer[_PlList.Count];

		for(int j = 0 ; j < _PlList.Count ; j++)
		{
			m_Players[j]		= _PlList[j];
		}
	}
	/// <summary>
	/// MaxX ends as the smallest x and MinX as the largest among players who are not game over, and
	/// the result is their midpoint; with none left, float.MaxValue and float.MinValue cancel and
	/// it returns 0.
	/// </summary>
	public float			GetPlayerCenterX()
	{
		float				CenterX;
		float				MaxX		= float.MaxValue;
		float				MinX		= float.MinValue;

		if(!_GameMain)
		{
			return 0;
		}
		for(int i = 0 ; i < m_Players.Length ; i++)
		{
			if(!m_Players[i].PlayerInfo().isGameOver)
			{
				if(MaxX > m_Players[i].transform.position.x)
				{
					MaxX				= m_Players[i].transform.position.x;
				}
				if(MinX < m_Players[i].transform.position.x)
				{
					MinX				= m_Players[i].transform.position.x;
				}
			}
		}

		CenterX					= (MaxX + MinX) * 0.5f;

		return CenterX;
	}
	static public BarBase	GetBarBase()
	{
		if(!_GameMain)
		{
			return null;
		}
		return _GameMain.m_BarBase;
	}
	static public int		GetPlayerNum()
	{
		if(!_GameMain)
		{
			return 0;
		}
		// Counts spawned player objects, which can differ from m_UserCount.
		return _GameMain.m_Players.Length;
	}
	static public wgObjPlayer			GetPlayer(int Index)
	{
		if(!_GameMain)
		{
			return null;
		}
		return _GameMain.m_Players[Index];
	}
	static public wgObjPlayer			GetRandPlayer()
	{
		if(!_GameMain)
		{
			return null;
		}
		return _GameMain._GetRandPlayer();
	}
	/// <summary>
	/// Walks all players from a random start index and keeps the last one that is neither game over
	/// nor Dead. With 3 players and Rand 1 the walk visits 1, 2, 0 and picks 0 when all qualify. If
	/// none qualify it repeats the walk ignoring Dead, and it returns null when every player is
	/// game over.
	/// </summary>
	private wgObjPlayer	_GetRandPlayer()
	{
		int				Rand		= (int)GetRandomF(GetPlayerNum());
		wgObjPlayer			Player		= null;

		for(int i = 0 ; i < GetPlayerNum() ; i++)
		{
			wgObjPlayer			p;

			p				= GetPlayer((i + Rand) % GetPlayerNum());
			if(!p.PlayerInfo().isGameOver && !p.ChkFlag(wgObjPlayer.Flag.Dead))
			{
				Player			= p;
			}
		}
		if(Player == null)
		{
			for(int i = 0 ; i < GetPlayerNum() ; i++)
			{
				wgObjPlayer		p;

				p				= GetPlayer((i + Rand) % GetPlayerNum());
				if(!p.PlayerInfo().isGameOver)
				{
					Player			= p;
				}
			}
		}

		return Player;
	}
	/// <summary>
	/// Only x distance counts. Each live player is compared against myPos shifted by a fresh jitter
	/// within ±RandOfs, so the pick can vary, and each call draws one random number per live
	/// player, even with RandOfs 0, advancing the shared sequence.
	/// </summary>
	static public wgObjPlayer			GetNearPlayerX(Vector3 myPos, float RandOfs = 0.0f)
	{
		float			MinFar	= float.MaxValue;
		Vector3			Pos;
		wgObjPlayer		Near	= null;

		if(!_GameMain)
		{
			return null;
		}
		for(int i = 0 ; i < GetPlayerNum() ; i++)
		{
			wgObjPlayer			p;
			float				Far;

			p				= GetPlayer(i);
			if(p.PlayerInfo().isGameOver)
			{
				continue;
			}
			Pos				= myPos;
			Pos.x			+= GetRandomFPM(RandOfs);
			Far				= Mathf.Abs(p.transform.position.x - Pos.x);
			if(MinFar > Far)
			{
				MinFar			= Far;
				Near			= p;
			}
		}

		return Near;
	}

	// カーソルに近いキャラを返す
	static public wgObjCursor	GetNearCursorX(Transform trns)
	{
		// Same x-only nearest search as GetNearPlayerX, but over each live player's cursor and
		// without jitter; null when all players are game over.
		var	MinFar	= float.MaxValue;
		var	Near	= null as wgObjCursor;
		var	num		= GetPlayerNum();

		if(!_GameMain)
		{
			return null;
		}

		for(int i = 0 ; i < num ; i++)
		{
			var	p		= GetPlayer(i);
			if(p.PlayerInfo().isGameOver)
			{
				continue;
			}
			var	c		= p.m_ObjCurosr;
			float			Far;
			Far				= Mathf.Abs(c.transform.position.x - trns.position.x);
			if(MinFar > Far)
			{
				MinFar			= Far;
				Near			= c;
			}
		}

		return Near;
	}
	static public void		AllPlLookOut()
	{
		if(_GameMain)
		{
			_GameMain._AllPlLookOut();
		}
	}

	private void			_AllPlLookOut()
	{
		for(int i = 0 ; i < m_Players.Length ; i++)
		{
			m_Players[i].LookOut();
		}
	}
	/// <summary>
	/// Ignored unless the stage clears by time; otherwise it subtracts Spd, clamps at 0 and flashes
	/// the bar timer for 8 unless isFlash is false. Reaching 0 here ends the stage only through the
	/// _Step check, and only while the timer is enabled.
	/// </summary>
	static public void		DecGameTimer(float Spd = 1.0f, bool isFlash = true)
	{
		if(_GameMain)
		{
			if(_GameMain.m_StageClearType == STAGE_CLEAR_TYPE.Time)
			{
				_GameMain._DecGameTimer(Spd, isFlash);
			}
		}
	}
	void	_DecGameTimer(float Spd = 1.0f, bool isFlash = true)
	{
		if(m_GameTimer > 0)
		{
			m_GameTimer		-= Spd;
			if(m_GameTimer < 0)
			{
				m_GameTimer		= 0;
			}
			m_BarBase.SetTimer(m_GameTimer);
			if(isFlash)
			{
				m_BarBase.FlashTimer(8);
			}
		}
		else
		{
			m_GameTimer		= 0;
		}
	}
	static public float		GetGameTimer()
	{
		if(_GameMain)
		{
			return _GameMain.m_GameTimer;
		}
		return 0;
	}
	/// <summary>
	/// Writes the value as given, with no clamp.
	/// </summary>
	static public void		SetGameTimer(float Time)
	{
		if(_GameMain)
		{
			_GameMain._SetGameTimer(Time);
		}
	}
	void	_SetGameTimer(float Time)
	{
		m_GameTimer		= Time;
	}
	static public void		EnableGameTimer(bool Val)
	{
		if(_GameMain)
		{
			_GameMain.m_GameTimerEnable	= Val;
		}
	}
	/// <summary>
	/// Gates the scroll in _PriStep through ChkPadActive.
	/// </summary>
	static public void		EnablePadActive(bool Val)
	{
		if(_GameMain)
		{
			_GameMain.m_PadActive	= Val;
		}
	}
	// 入力同期Check関数
	static public bool		ChkPadActive()
	{
		if(!_GameMain)
		{
			return false;
		}
		return _GameMain.m_PadActive;
	}
	/// <summary>
	/// Advances m_SceneNum and raises the clear flag that _Step turns into enemy and shot cleanup.
	/// </summary>
	static public void		StageClear()
	{
		if(_GameMain)
		{
			_GameMain.m_SceneNum++;
		}
		SetStageClear(true);
	}
	static public STAGE_CLEAR_TYPE GetClearType()
	{
		if(_GameMain)
		{
			return _GameMain.m_StageClearType;
		}
		return STAGE_CLEAR_TYPE.Time;
	}
	static public void		SetClearType(STAGE_CLEAR_TYPE Type)
	{
		if(_GameMain)
		{
			_GameMain.m_StageClearType		= Type;
		}
	}
	static public void		SetStageClear(bool Val)
	{
		if(_GameMain)
		{
			_GameMain.m_StageClear	= Val;
		}
	}
	static public bool		ChkStageClear()
	{
		if(!_GameMain)
		{
			return false;
		}
		return _GameMain.m_StageClear;
	}

	/// <summary>
	/// A positive Spd fades the value up from 0; a negative Spd fades it down from 1 after an
	/// instant black Common.FadeIn; a Spd of 0 leaves the value at 1, and ChkFadeSync is true at
	/// once.
	/// </summary>
	static public void		SetFadeInOut(int Type, float Spd)
	{
		if(!_GameMain)
		{
			return;
		}

		if(Spd < 0)
		{
			Common.FadeIn(0.0f, Color.black);
		}
		_GameMain.m_StageFadeVal		= (Spd > 0) ? 0.0f : 1.0f;
		_GameMain.m_StageFadeSpd		= Spd;
		_GameMain.m_StageFadeType		= Type;
	}

	/// <summary>
	/// Returns true when there is no GameMain, so callers waiting on it go on.
	/// </summary>
	static public bool		ChkFadeSync()
	{
		if(!_GameMain)
		{
			return true;
		}
		return (_GameMain.m_StageFadeSpd == 0.0f);
	}
	static public wgObjCamera	GetSubCamera()
	{
		if(!_GameMain)
		{
			return null;
		}
		return _GameMain.m_SubCam;
	}
	static public bool		isNewEffect
	{
		get
		{
			if(!_GameMain)
			{
				return false;
			}
			return m_isNewEffect;
		}
	}

	static public void		StartGameOver()
	{
		_GameMain.m_ObjGameOver.StartGameOver();
	}

	/// <summary>
	/// The flag stays set and is acted on every _Step until a stage clear resets it.
	/// </summary>
	static public void		ForceBossClear()
	{
		_GameMain.m_ForceBossClear	= true;
	}
	static public bool		GetForceBossClearFlag()
	{
		return _GameMain.m_ForceBossClear;
	}

	/// <summary>
	/// The colour scale drops linearly to 0 over the flash; after _SetScreenFlash(4, ...) it reads
	/// 0.75, 0.5, 0.25 and 0 on the next four steps.
	/// </summary>
	void	UpdateScreenFlash()
	{
		if(m_ScreenFlashCount > 0)
		{
			float			Ratio;
			m_ScreenFlashCount--;
			Ratio			= (float)m_ScreenFlashCount / m_ScreenFlashFrame;
			m_ScreenFlash.material.SetFloat("_ColorScale", Ratio);
		}
	}

	static public void		SetScreenFlash(int Frame, Color col)
	{
		if(!_GameMain)
		{
			return;
		}
		_GameMain._SetScreenFlash(Frame, col);
	}
	/// <summary>
	/// Starts the scale at 0; the first UpdateScreenFlash raises it to (Frame - 1)/Frame.
	/// </summary>
	public void		_SetScreenFlash(int Frame, Color col)
	{
		m_ScreenFlash.material.SetColor("_Color", col);
		m_ScreenFlash.material.SetFloat("_ColorScale", 0);
		m_ScreenFlashFrame				= Frame;
		m_ScreenFlashCount				= Frame;
	}

	static public int		GetGameRank()
	{
		if(!_GameMain)
		{
			return 0;
		}
		return _GameMain.m_GameRank;
	}
	static public int		GetUserCount()
	{
		if(!_GameMain)
		{
			return 0;
		}
		return _GameMain.m_UserCount;
	}

	static public void		SetQuake(int Frame)
	{
		if(!_GameMain)
		{
			return;
		}
		_GameMain._SetQuake(Frame);
	}
	/// <summary>
	/// A shorter request never cuts a running quake; the longer remaining time wins.
	/// </summary>
	private void _SetQuake(int Frame)
	{
		if(m_QuakeTime < Frame)
		{
			m_QuakeTime = Frame;
		}
	}
	/// <summary>
	/// Called every _Step, so the sub camera returns to offset 0 once the quake ends.
	/// </summary>
	void	UpdateQuake()
	{
		float	Posy	= 0;
		if(m_QuakeTime > 0)
		{
			m_QuakeTime--;
			Posy	= QuakeTbl[m_QuakeTime & 31];
		}
		m_SubCam.SetQuakePosY(Posy);
	}

	/// <summary>
	/// Lists eleven values in two columns; the box height is 14 per row plus one spare row, 168
	/// pixels, and WindowY serves as the 160-pixel width.
	/// </summary>
	public void OnGUI()
	{
		if(!GameDebug.Debug)
		{
			return;
		}
		{
			StringBuilder	sbl			= new StringBuilder();
			StringBuilder	sbr			= new StringBuilder();
			int				Num			= 0;
			int				WindowX		= 330;
			int				WindowY		= 160;
			int				TextY;

			sbl.Append("Scene:\n");
			sbr.Append(string.Format("{0}\n", m_SceneNum));
			Num++;

			sbl.Append("StartPlayerNum:\n");
			sbr.Append(string.Format("{0}\n", m_StartPlayerNum));
			Num++;

			sbl.Append("GameDifficulty:\n");
			sbr.Append(string.Format("{0}\n", m_GameDifficulty));
			Num++;

			sbl.Append("GameRank:\n");
			sbr.Append(string.Format("{0}\n", m_GameRank));
			Num++;

			sbl.Append("PlayUserNum:\n");
			sbr.Append(string.Format("{0}\n", m_UserCount));
			Num++;

			sbl.Append("PlayObjNum:\n");
			sbr.Append(string.Format("{0}\n", GetPlayerNum()));
			Num++;

			sbl.Append("ItemCount:\n");
			sbr.Append(string.Format("{0}\n", wgObjEnemy.m_ItemCount));
			Num++;

			sbl.Append("BossCount:\n");
			sbr.Append(string.Format("{0}\n", m_BossCount));
			Num++;

			sbl.Append("ClearCount:\n");
			sbr.Append(string.Format("{0}\n", m_ClearCount));
			Num++;

			sbl.Append("StageClearCount:\n");
			sbr.Append(string.Format("{0}\n", m_StageClearCount));
			Num++;

			sbl.Append("ClearType:\n");
			sbr.Append(m_StageClearType == STAGE_CLEAR_TYPE.Time ? "Time\n": "Boss\n");
			Num++;

			TextY			= 14 * (Num + 1);

			GUI.Box(new Rect(WindowX - 5, 5, WindowY, TextY), string.Empty);
			GUI.Label(new Rect(WindowX, 5, WindowY, TextY), sbl.ToString());
			GUI.Label(new Rect(WindowX + 120, 5, WindowY, TextY), sbr.ToString());
		}
	}

	/// <summary>
	/// Deals 1000 damage to every enemy not already Clear-flagged; like the boss crawl, the
	/// delegate is cached statically and built once.
	/// </summary>
	public void AllClearEnemy()
	{
		int			Pri;
		wgObjSys.CrawObjectFunc Func;
		Pri				= 1 << (int)wgObjSys.OBJ_STAGE.Enemy;
		if(m_EnemyClearFunc == null)
		{
			m_EnemyClearFunc = delegate (wgObjBase wgObj, object Data) {
				wgObjEnemy	obj;
				obj			= wgObj as wgObjEnemy;
				if(obj == null)
				{
					return false;
				}
				if(obj.ChkAtb(wgObjCharacter.AtbBit.Clear))
				{
					return false;
				}
				obj.SetDamage(null, 1000, wgObjCharacter.AtbBit.Init);
				return false;
			};
		}
		Func			= m_EnemyClearFunc;
		wgObjSys.CrawObject(Pri, Func);
	}

	/// <summary>
	/// Kills, through ApplyDead, every enemy shot whose Shot attribute is not set.
	/// </summary>
	public void AllClearEnShot()
	{
		int			Pri;
		wgObjSys.CrawObjectFunc Func;
		Pri				= 1 << (int)wgObjSys.OBJ_STAGE.EnemyShot;
		if(m_EnShotClearFunc == null)
		{
			m_EnShotClearFunc = delegate (wgObjBase wgObj, object Data) {
				wgObjEnShot	obj;
				obj			= wgObj as wgObjEnShot;
				if(obj == null)
				{
					return false;
				}
				if(obj.ChkAtb(wgObjCharacter.AtbBit.Shot))
				{
					return false;
				}
				obj.ApplyDead();
				return false;
			};
		}
		Func			= m_EnShotClearFunc;
		wgObjSys.CrawObject(Pri, Func);
	}

	/// <summary>
	/// Index must be 0 to 3, and _Init must have run on the current GameMain.
	/// </summary>
	static public int		GetStageWork(int Index)
	{
		return _GameMain.m_StageWork[Index];
	}
	static public void		SetStageWork(int Index, int Val)
	{
		_GameMain.m_StageWork[Index]		= Val;
	}

	// Prefab参照
	static public GameObject	GetPrefab(string PrefabName)
	{
		if(!_GameMain)
		{
			return null;
		}
		if(!_GameMain.m_PrefabCollect)
		{
			return null;
		}

		return _GameMain.m_PrefabCollect.GetPrefab(PrefabName);
	}

	// Material参照
	static public Material		GetMaterial(int Index)
	{
		if(!_GameMain)
		{
			return null;
		}
		if(!_GameMain.m_MaterialCollection)
		{
			return null;
		}

		return _GameMain.m_MaterialCollection.m_MaterialArray[Index];
	}

	// Sprite参照
	static public SFCGSpriteArray		GetSprite(int Index)
	{
		if(!_GameMain)
		{
			return null;
		}
		if(!_GameMain.m_SpriteCollection)
		{
			return null;
		}

		return _GameMain.m_SpriteCollection.m_SpriteArray[Index];
	}

    /// <summary>
    /// Creates the slot on first use, so it never returns null for indexes 0 to 3, and the static
    /// array keeps the data across scenes.
    /// </summary>
    static public PlayerInfo GetPlayerInfo(int Index)
	{
		if(m_PlayerInfo[Index] == null)
		{
			m_PlayerInfo[Index]		= new PlayerInfo();
		}
		return m_PlayerInfo[Index];
	}
	/// <summary>
	/// Top of the reset chain for a new game; it also applies the saved sound bank and effect
	/// choice before continuing into InitContine.
	/// </summary>
	static public void		InitGame()
	{
		isInGame				= true;
		m_isContinue			= false;
		m_isEnding				= false;
		m_StageClearCount		= 0;
		for(int i = 0 ; i < 4 ; i++)
		{
			GetPlayerInfo(i).InitGame();
		}

		SoundManager.SetSoundBankNo((Common.m_SaveData.m_OldSound) ? 1 : 0);
		m_isNewEffect							= !Common.m_SaveData.m_OldEffect;

		InitContine();
	}
	/// <summary>
	/// The shared multiplayer stock grows by one per extra player: 2 by default, and 3, 4 or 5 for
	/// 2, 3 or 4 players.
	/// </summary>
	static public void		InitContine()
	{
		m_TotalScore			= new ScrambleInt();
		m_TotalScoreBackUp		= 0;
		m_TotalPlayerStock		= new ScrambleInt(2);
		if(m_StartPlayerNum == 2) m_TotalPlayerStock		= new ScrambleInt(3);
		if(m_StartPlayerNum == 3) m_TotalPlayerStock		= new ScrambleInt(4);
		if(m_StartPlayerNum == 4) m_TotalPlayerStock		= new ScrambleInt(5);
		for(int i = 0 ; i < 4 ; i++)
		{
			GetPlayerInfo(i).InitContine();
		}

		InitStage();
	}
	/// <summary>
	/// Restores m_isNoMiss to true and restarts from scene 0 for the new stage.
	/// </summary>
	static public void		InitStage()
	{
		isTitleDemo				= false;
		m_StageItemBonus		= 0;

		m_isNoMiss				= true;
		for(int i = 0 ; i < 4 ; i++)
		{
			GetPlayerInfo(i).InitStage();
		}
		m_StartSceneNum			= 0;
		InitArea();
	}
	/// <summary>
	/// Reseeds the generator and clears the latched all-game-over flag before each area.
	/// </summary>
	static public void		InitArea()
	{
		InitRandom();

		isGameOver = false;
		for(int i = 0 ; i < 4 ; i++)
		{
			GetPlayerInfo(i).InitArea();
		}
	}
	/// <summary>
	/// Empty slots are ignored; a true result is latched in isGameOver until InitArea clears it,
	/// and with no occupied slot it returns true.
	/// </summary>
	static public bool		ChkGameOverAll()
	{
		if(isGameOver)
		{
			return true;
		}

		for(int i = 0 ; i < 4 ; i++)
		{
			if(GetPlayerInfo(i).m_ChrIndex != ChrIndex.Non	&& !GetPlayerInfo(i).isGameOver)
			{
				return false;
			}
		}

		isGameOver		= true;
		return true;
	}

	/// <summary>
	/// Counts each stage only once; repeated calls for a cleared index change nothing.
	/// </summary>
	static public void		SetStageClear(int StageIndex)
	{
		if(!isStageClear[StageIndex])
		{
			isStageClear[StageIndex]	= true;

			m_StageClearCount++;
		}
	}

	/// <summary>
	/// Single play writes slot difficulty*4 + character - 1, so difficulty 1 with Annie gives 5;
	/// multiplayer uses 16 + players - 2, so 2 to 4 players map to 16 to 18. Returns -1 when the
	/// start player count is 0, otherwise the slot written.
	/// </summary>
	static public int		EntryScore()
	{
		// 記録エラー
		int					Index		= 0;
		int					Score		= 0;

		if(m_StartPlayerNum == 0)
		{
			return -1;
		}

		if(m_StartPlayerNum == 1)
		{
			Index	= ((int)m_GameDifficulty * 4) + ((int)m_PlayerInfo[0].m_ChrIndex - 1);
			Score	= (int)m_PlayerInfo[0].m_Score;
		}
		else
		{
			Index	= 16 + (m_StartPlayerNum - 2);
			Score	= (int)m_TotalScore;
		}
		// Overwrites the slot in save data unconditionally, with its rank and date pairs set to
		// zero.
		ScoreEntry	sce				= Common.m_SaveData.m_ScoreEntry[Index];

		sce.m_Registrable			= true;
		sce.m_Score					= Score;
		sce.m_ClearCount			= m_StageClearCount;
		for(int i = 0 ; i < m_StageClearOrder.Length ; i++)
		{
			sce.m_ClearOrder[i]		= m_StageClearOrder[i];
		}
		for(int i = 0 ; i < 4 ; i++)
		{
			sce.m_Character[i]		= m_PlayerInfo[i].m_ChrIndex;
			sce.m_CharacterCol[i]	= m_PlayerInfo[i].m_Color;
		}
		sce.m_SingleDifficulty		= m_GameDifficulty;
		sce.m_MultiPlayerNum		= m_StartPlayerNum;
		for(int i = 0 ; i < 2 ; i++)
		{
			sce.m_Ranks[i]			= 0;
			sce.m_RecordDates[i]	= 0;
		}

		return Index;
	}
	/// <summary>
	/// Adds Val to slot 0 and to the team total. With Chk1Up, one extra life is given per 100000
	/// boundary crossed since the last award, so backup 180000 and score 210000 gives 1. Single
	/// play credits slot 0's lives; multiplayer credits the shared stock.
	/// </summary>
	static public void		AddBossScore(int Val, bool Chk1Up = true)
	{
		PlayerInfo					p;
		p							= m_PlayerInfo[0];
		p.m_Score					+= Val;
		m_TotalScore				+= Val;
		if(Chk1Up)
		{
			if(m_StartPlayerNum <= 1)
			{
				int				InsVal;
				InsVal		= (int)p.m_Score / 100000 - p.m_ScoreBackUp / 100000;
				if(InsVal > 0)
				{
					p.m_Zanki		+= InsVal;
					p.m_ScoreBackUp	= (int)p.m_Score;
					SoundManager.StartSound(49171);
				}
			}
			else
			{
				int				InsVal;
				InsVal		= (int)m_TotalScore / 100000 - m_TotalScoreBackUp / 100000;
				if(InsVal > 0)
				{
					m_TotalPlayerStock		+= InsVal;
					m_TotalScoreBackUp		= (int)m_TotalScore;
					SoundManager.StartSound(49171);
				}
			}
		}
	}
}
