/*
 * Base component for game objects that run a two-level step state machine, drive an animation
 * through an ObjAnm, and move on a whole-unit grid. Awake registers each instance with wgObjSys,
 * also by ID when m_ID is nonzero, and gives it a creation-order index. _ObjUpdate runs one tick
 * in this order: first-tick initialization, restore of the unrounded position, _PriStep, _Step
 * repeated while it changes state, _PostStep and _Anm. It ends by saving the precise position and
 * rounding the displayed one. Subclasses override these hooks and change state with Step0Set and
 * Step1Set.
 */
using UnityEngine;
using System;


public class wgObjBase : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance; each Awake copies the current value into m_Index and then
    /// increments it.
    /// </summary>
    private static int m_StaticIndex;
    public wgObjSys.OBJ_STAGE m_ObjStage = wgObjSys.OBJ_STAGE.Effect;
	[EnumFlags]
	public wgObjSys.PAUSE_MASK m_PauseMask = (wgObjSys.PAUSE_MASK)(-1);
    public int m_StagePri;
    public ObjAnm m_Anm = new ObjAnm();
    public AnmIntArray m_AnmData;
    public int m_AnmTblNum;
    public int m_ID;
    protected int m_Step0;
    protected int m_Step1;
    private bool m_Break;
    private bool m_isRelease;
    [HideInInspector]
    public bool isInit;
    /// <summary>
    /// When true, each tick starts from m_PosBackUp rather than the rounded transform position, so
    /// fractional movement carries over between ticks instead of being lost to rounding.
    /// </summary>
    protected bool m_ApplyPosBackUp = true;
    [HideInInspector]
    public Vector3 m_PosBackUp;
    [NonSerialized]
    public int m_Index;

    public virtual void AnmSet(int Num)
    {
        m_Anm.AnmSet(Num);
    }

    public virtual void AnmSetChk()
    {
        m_Anm.AnmSetChk(m_Step0);
    }

    public virtual void AnmSetChk(int Num)
    {
        m_Anm.AnmSetChk(Num);
    }

    public bool AnmSync()
    {
        return m_Anm.AnmSync();
    }

    public void AnmDrive(bool AnmCommandSkip)
    {
        m_Anm.AnmDrive(AnmCommandSkip);
    }

    private void Awake()
    {
        wgObjSys.ObjAdd(this);
        if (m_ID != 0)
        {
            wgObjSys.AddID(m_ID, this);
        }
        m_Index = wgObjBase.m_StaticIndex;
        wgObjBase.m_StaticIndex++;
    }

    public virtual void _ObjUpdate()
    {
        // The first tick initializes the animation before _Init, so _Init can already set
        // animations, and it takes the starting position as the precise one.
        if (!isInit)
        {
            m_Anm.Init(this);
            _Init();
            m_PosBackUp = transform.localPosition;
            isInit = true;
        }
        if (m_ApplyPosBackUp)
        {
            transform.localPosition = m_PosBackUp;
        }
        _PriStep();
        m_Break = false;
        // Runs _Step again whenever it changed m_Step0 or m_Step1, so a new state acts in the same
        // tick; it stops once a call leaves both unchanged or StepBreak was called.
        do
        {
            int _Step0 = m_Step0;
            int _Step1 = m_Step1;
            _Step();
            if (_Step0 == m_Step0 && _Step1 == m_Step1)
            {
                break;
            }
        } while (!m_Break);
        _PostStep();
        _Anm();
        // Keeps the unrounded position for the next tick, then snaps x and y with Floor(v + 0.5):
        // 3.4 becomes 3, 3.5 becomes 4, -2.5 becomes -2; z is untouched.
        m_PosBackUp = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Floor(transform.localPosition.x + 0.5f),
                                              Mathf.Floor(transform.localPosition.y + 0.5f),
                                              transform.localPosition.z);
    }

    public virtual void _Init()
    {
    }

    public virtual void _PriStep()
    {
    }

    public virtual void _Step()
    {
    }

    public virtual void _PostStep()
    {
    }

    public virtual void _Anm()
    {
        AnmDrive(false);
    }

    public virtual void Update()
    {
    }

    protected virtual void Step0TblJump(StepDelegate[] Tbl)
    {
        Tbl[m_Step0]();
    }

    protected void Step1TblJump(StepDelegate[] Tbl)
    {
        Tbl[m_Step1]();
    }

    public void Step0Set(int Step)
    {
        m_Step0 = Step;
        m_Step1 = 0;
    }

    public void Step0Inc()
    {
        m_Step0++;
        m_Step1 = 0;
    }

    public int Step0()
    {
        return m_Step0;
    }

    public void Step1Set(int Step)
    {
        m_Step1 = Step;
    }

    public void Step1Inc()
    {
        m_Step1++;
    }

    public int Step1()
    {
        return m_Step1;
    }

    public void StepBreak()
    {
        m_Break = true;
    }

    public static float Fix2Float(int Hex)
    {
        return Hex / 256f;
    }

    /// <summary>
    /// Awake runs inside Instantiate for an active prefab, before m_ID is assigned here, so a
    /// nonzero ID passed in is registered by this method rather than by Awake.
    /// </summary>
    public GameObject ObjGen(string PrefabName, Vector3 WorldPos, int ID = 0)
    {
        GameObject _Prefab = GameMain.GetPrefab(PrefabName);
        Vector3 _Pos = WorldPos;
        GameObject _GameObj = UnityEngine.Object.Instantiate<GameObject>(_Prefab, _Pos, Quaternion.identity);
        wgObjBase _Obj = _GameObj.GetComponent<wgObjBase>();
        _Obj.m_ID = ID;
        if (ID != 0)
        {
            wgObjSys.AddID(ID, _Obj);
        }
        return _GameObj;
    }

    /// <summary>
    /// Position plus scroll x is clamped to ±(ScrW/2 − Width), then the scroll is subtracted again;
    /// with a limit of 100 and scroll 50, x = 80 gives 130, clamped to 100, returning 50.
    /// </summary>
    public float ClipScreenX(float x, float Width = 0f)
    {
        float _Pos = x + GameMain._GameMain.m_ScrollPos.x;
        if (_Pos < -(GameMain.ScrW / 2 - Width))
        {
            _Pos = -(GameMain.ScrW / 2 - Width);
        }

        if (_Pos > GameMain.ScrW / 2 - Width)
        {
            _Pos = GameMain.ScrW / 2 - Width;
        }

        return _Pos - GameMain._GameMain.m_ScrollPos.x;
    }

    /*
     * オブジェクトをリリース
     */
    public void Release()
    {
        // Repeated calls return here, so the ID is removed and Destroy requested only once.
        if (m_isRelease)
        {
            return;
        }
        m_isRelease = true;
        if (m_ID != 0)
        {
            wgObjSys.RemoveID(m_ID, this);
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    /*
     * リリースされているか
     */
    public bool isRelease()
    {
        return m_isRelease;
    }

    /*
     * ポジションを設定
     */
    public void SetPosition(Vector3 LocalPos)
    {
        m_PosBackUp = LocalPos;
        transform.localPosition = new Vector3(Mathf.Floor(LocalPos.x + 0.5f),
                                              Mathf.Floor(LocalPos.y + 0.5f),
                                              LocalPos.z);
    }

    /*
     * ランク別で乱数をする
     */
    public bool RankRand(int r0,
                         int r1,
                         int r2,
                         int r3,
                         int r4,
                         int r5,
                         int r6,
                         int r7)
    {
        int[] _Table = new int[8] { r0, r1, r2, r3, r4, r5, r6, r7 };
        // Rank must be 0 to 7; returns true when that rank's threshold is below the low 16 bits of
        // a random value, so a larger threshold makes true rarer and 0xFFFF or more never yields
        // true.
        return _Table[GameMain.GetGameRank()] < (GameMain.GetRandom() & 0xFFFF);
    }

    protected delegate void StepDelegate();
}
