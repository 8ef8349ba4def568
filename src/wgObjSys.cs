/*
 * Runs every game object at a fixed 60 steps per second from Unity's Update. Each render frame
 * adds deltaTime in sixtieths; once a step is due, it polls four pads a single time. Then, for
 * each whole step, it runs the per-stage object lists in OBJ_STAGE_PRI_TBL order, runs and empties
 * the queued delegates, and clears pad triggers. Static calls go through GPointer, set in
 * OnEnable, and the ID table is built in Awake, so both must have run before use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class wgObjSys : MonoBehaviour
{
    /// <summary>
    /// オブジェクトの実行順序
    /// </summary>
    public enum OBJ_STAGE
    {
        System = 0,
        Player,
        PlayerShot,
        Enemy,
        EnemyShot,
        Effect,
        Stage,
    };
    //  実行順序を変更
    static int[] OBJ_STAGE_PRI_TBL = {
         0, 1, 3, 4, 2, 5, 6,
    };

    [Flags]
    public enum PAUSE_MASK
    {
        Main    = 1 << 0,   // 通常停止
        Gatling = 1 << 1,   // ガトリングゲージ停止
        GameOver= 1 << 2,   // ゲームオーバー停止
    };

    public enum PROCESS_STAGE
    {
        Judge,  // 当たり
        Guage,  // インターフェース
    };

    public delegate void ProcessFunc();

    /// ステージ番号
    OBJ_STAGE m_Stage;
    /// 作動フレーム
    float m_Frame;

    /// 停止要求
    PAUSE_MASK m_PauseMask;

    /// 停止要求をクリアしないか
    bool m_PauseNoClear;

    [Serializable]
    class ObjList : LinkedList<wgObjBase> { }
    [SerializeField]
    ObjList[] m_ObjList;
    class ProcessList : LinkedList<ProcessFunc> { }
    [SerializeField]
    ProcessList[] m_ProcessList;

    /// 入力情報取得クラス
    Common.InputManager m_Input = new Common.InputManager();

    const int PAD_MAX = 4;          /// パッド最大数
    Pad[] m_Pad = new Pad[PAD_MAX];   /// 入力情報を保持する場所
    static wgObjSys GPointer;

    public static void Pause(PAUSE_MASK Mask, bool NoClear = false)
    {
        // Bits accumulate until the next step captures them and, unless NoClear, clears them, so a
        // request without NoClear halts objects for one step only; the last caller's NoClear wins.
        GPointer.m_PauseMask |= Mask;
        GPointer.m_PauseNoClear = NoClear;
    }

    void OnEnable()
    {
        GPointer = this;
    }
    static MultiDictionary<int, wgObjBase> m_IDDict;

    void Awake()
    {
        m_IDDict = new MultiDictionary<int, wgObjBase>();

        m_Pad = new Pad[PAD_MAX];
        for (int i = 0; i < PAD_MAX; i++)
        {
            m_Pad[i] = new Pad();
        }
        // Every stage index appears in the priority table, so each list gets created.
        m_ObjList = new ObjList[Enum.GetNames(typeof(OBJ_STAGE)).Length];
        for (int i = 0; i < OBJ_STAGE_PRI_TBL.Length; i++)
        {
            m_ObjList[OBJ_STAGE_PRI_TBL[i]] = new ObjList();
        }
        m_ProcessList = new ProcessList[Enum.GetNames(typeof(PROCESS_STAGE)).Length];
        for (int i = 0; i < m_ProcessList.Length; i++)
        {
            m_ProcessList[i] = new ProcessList();
        }
    }

    void Update()
    {
        if (GameMain._GameMain == null)
        {
            return;
        }

        if (Time.deltaTime == 0.0f)
        {
            return;
        }
        
        float Frame = 1.0f;
        // Converts to steps: 33 ms adds about 2, and 8 ms adds about 0.5, so a step runs every
        // other frame; the remainder carries over in m_Frame.
        Frame = Time.deltaTime / 0.0166666f;    // to fix framerate
        m_Frame += Frame;
        if (m_Frame >= 1.0f)
        {
            // Pads are read once per frame even when several steps run, and triggers are cleared
            // after the first step, so a press fires in one step only.
            for (int i = 0; i < PAD_MAX; i++)
            {
                m_Pad[i].Update(i);
            }
        }
        while (m_Frame >= 1.0f)
        {
            m_Frame--;
            // Copied before clearing, so pause requests made during this step apply to the next.
            PAUSE_MASK LocalPauseMask = m_PauseMask;
            if (!m_PauseNoClear)
            {
                m_PauseMask = 0;
            }
            // Stages run as System, Player, Enemy, EnemyShot, PlayerShot, Effect, Stage, so player
            // shots move after enemies and their shots.
            for (int i = 0; i < OBJ_STAGE_PRI_TBL.Length; i++)
            {
                ObjList ObjList = m_ObjList[OBJ_STAGE_PRI_TBL[i]];
                m_Stage = (OBJ_STAGE)OBJ_STAGE_PRI_TBL[i];
                var node = ObjList.First;
                while (node != null)
                {
                    // Saved before the update so a destroyed object's node can be unlinked and the
                    // walk can go on.
                    var next = node.Next;
                    wgObjBase obj = node.Value;

                    // An object skips this step when its m_PauseMask shares any bit with the
                    // captured mask.
                    if (obj && obj.enabled && (LocalPauseMask & obj.m_PauseMask) == 0)
                    {
                        obj._ObjUpdate();
                    }
                    if (!obj)
                    {
                        ObjList.Remove(node);
                        node = next;
                    }
                    else
                    {
                        node = node.Next;
                    }
                }
            }

            // m_Stage names the stage being run during the object loop and is -1 while delegates
            // run.
            m_Stage = (OBJ_STAGE)(-1);
            // Judge delegates run before Guage, after all objects; each list is emptied, so
            // delegates must be queued again every step.
            for (int i = 0; i < m_ProcessList.Length; i++)
            {
                ProcessList ProcessList = m_ProcessList[i];
                foreach (ProcessFunc Func in ProcessList)
                {
                    Func();
                }
                ProcessList.Clear();
            }
            for (int i = 0; i < PAD_MAX; i++)
            {
                m_Pad[i].ClearTrg();
            }
        }
    }

    /// <summary>
    /// 入力状況取得
    /// </summary>
    /// <param name="Idx">パッド番号</param>
    /// <param name="Bit">ビット</param>
    /// <returns>入力あり＝true</returns>
    public static bool GetPadLev(int Idx, int Bit)
    {
        return GPointer.m_Pad[Idx].GetLev(Bit);
    }

    /// <summary>
    /// 入力内容取得
    /// </summary>
    /// <param name="Idx">パッド番号</param>
    /// <param name="Bit">ビット</param>
    /// <returns>入力した瞬間内容</returns>
    public static bool GetPadTrg(int Idx, int Bit)
    {
        return GPointer.m_Pad[Idx].GetTrg(Bit);
    }

    public static int GetPadLev(int Idx)
    {
        return GPointer.m_Pad[Idx].GetLev();
    }

    public static int GetPadTrg(int Idx)
    {
        return GPointer.m_Pad[Idx].GetTrg();
    }

    /// <summary>
    /// オブジェクト追加
    /// </summary>
    /// <param name="wgObj">追加するオブジェクト</param>
    public static void ObjAdd(wgObjBase wgObj)
    {
        ObjList ObjList = GPointer.m_ObjList[(int)wgObj.m_ObjStage];
        for (var node = ObjList.Last; node != null; node = node.Previous)
        {
            // Keeps each list sorted by ascending m_StagePri, with equal priorities in insertion
            // order: adding a 2 to priorities 0, 2, 5 gives 0, 2, 2 (new), 5; a priority lower
            // than all goes first.
            if (node.Value.m_StagePri <= wgObj.m_StagePri)
            {
                ObjList.AddAfter(node, wgObj);
                return;
            }
        }
        ObjList.AddFirst(wgObj);
    }

    /// <summary>
    /// オブジェクト削除
    /// </summary>
    /// <param name="wgObj">削除するオブジェクト</param>
    public static void ObjRemove(wgObjBase wgObj)
    {
        ObjList ObjList = GPointer.m_ObjList[(int)wgObj.m_ObjStage];
        // Removes the first matching node by linear search.
        ObjList.Remove(wgObj);
    }

    public static void AddProcess(PROCESS_STAGE ProcessStage, ProcessFunc Func)
    {
        ProcessList ProcessList = GPointer.m_ProcessList[(int)ProcessStage];
        ProcessList.AddLast(Func);
    }

    public delegate bool CrawObjectFunc(wgObjBase wgObj, object Data);
    public static bool CrawObject(int StageBit, CrawObjectFunc Func, object Data = null)
    {
        for (int i = 0; i < OBJ_STAGE_PRI_TBL.Length; i++)
        {
            // StageBit holds 1 << stage index, so (1 << 3) | (1 << 4) selects Enemy and EnemyShot;
            // stages are walked in execution order.
            if ((1 << OBJ_STAGE_PRI_TBL[i] & StageBit) != 0)
            {
                LinkedList<wgObjBase> ObjList = GPointer.m_ObjList[OBJ_STAGE_PRI_TBL[i]];
                LinkedListNode<wgObjBase> Node = ObjList.First;
                while (Node != null)
                {
                    LinkedListNode<wgObjBase> Next = Node.Next;
                    {
                        wgObjBase Obj = Node.Value;
                        // Destroyed and released objects are skipped; the first Func that returns
                        // true ends the walk with true.
                        if (Obj && !Obj.isRelease())
                        {
                            if (Func(Obj, Data))
                            {
                                return true;
                            }
                        }
                    }
                    Node = Next;
                }
            }
        }
        return false;
    }

    public static void AddID(int ID, wgObjBase Obj)
    {
        m_IDDict.Add(ID, Obj);
    }

    public static void RemoveID(int ID, wgObjBase Obj)
    {
        m_IDDict.Remove(ID, Obj);
    }

    public static int GetIDCount(int ID)
    {
        if (m_IDDict.ContainsKey(ID))
        {
            return m_IDDict[ID].Count;
        }
        else
        {
            return 0;
        }
    }

    public static wgObjBase GetIDObj(int ID)
    {
        if (!m_IDDict.ContainsKey(ID))
        {
            return null;
        }
        List<wgObjBase> Array = m_IDDict[ID];
        // Returns null both when the ID is absent and when several objects share it.
        if (Array.Count != 1)
        {
            return null;
        }
        return Array[0];
    }

    public void OnGUI()
    {
        if (!GameDebug.Debug)
        {
            return;
        }
        StringBuilder Str = new StringBuilder();
        StringBuilder Str2 = new StringBuilder();
        for (int i = 0; i < Enum.GetNames(typeof(OBJ_STAGE)).Length; i++)
        {
            Str.Append(Enum.GetName(typeof(OBJ_STAGE), i) + ":\n");
            Str2.Append(m_ObjList[i].Count + "\n");
        }

        StringBuilder Str3 = new StringBuilder();
        foreach (int Key in m_IDDict.Keys)
        {
            Str3.Append(Key.ToString("D5") + ":" + m_IDDict[Key].Count.ToString() + "\n");
        }

        int w = 120;
        // Debug overlay at 12 pixels per line, one line per stage plus one; IDs are shown as five
        // digits with their object counts.
        int h = (12) * (Enum.GetNames(typeof(OBJ_STAGE)).Length + 1);
        GUI.Box(new Rect(Screen.width - w - 5, 5, w, h), string.Empty);
        GUI.Label(new Rect(Screen.width - w, 5, w, h), Str.ToString());
        GUI.Label(new Rect(Screen.width - w + 80, 5, w, h), Str2.ToString());

        h = (14) * (m_IDDict.Count + 1);
        GUI.Box(new Rect(Screen.width - w - 5 - 125, 5, w, h), string.Empty);
        GUI.Label(new Rect(Screen.width - w - 125, 5, w, h), Str3.ToString());
    }
}
