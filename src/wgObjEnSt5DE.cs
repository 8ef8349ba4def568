/*
 * Moves a convoy of linked enemies. The leader, flagged m_isAniki, spawns m_Yobi.x followers in
 * _Init and gives each an index and itself as parent. Followers then hold x at the parent's x
 * minus 8 minus 40 per index, even while dying. The leader drifts left and is released past the
 * map's left edge; a follower is released when its parent reference is null. Every member sinks to
 * its start height and hops up 2 about once a second.
 */
using UnityEngine;
using Steamworks;

// 小デストロイヤー
public class wgObjEnSt5DE : wgObjEnemy
{
    public bool m_isAniki;                  // 兄

    [System.NonSerialized]
    public wgObjEnSt5DE m_Parent;           // 兄
    [System.NonSerialized]
    public int m_Index;                     // インデックス

    private float m_Timer;

    public override void _Init()
    {
        base._Init();
        if(m_isAniki)
        {
            PosX2Border(32.0f);
            // The leader is pushed right by 40 per follower. With m_Yobi.x of 3 it moves +120, and
            // followers 1 to 3 sit at -48, -88 and -128 from it.
            transform.AddPosX(40.0f * m_Yobi.x);
            for(int i = 0; i < m_Yobi.x; i++)
            {
                Vector3 Ofs = transform.position;
                GameObject obj = ObjGen("ObjEnST5E", Ofs, 0);
                wgObjEnSt5DE DE = obj.GetComponent<wgObjEnSt5DE>();
                DE.m_Index = i + 1;
                DE.m_Parent = this;
            }
        }
        // A larger index gives a more negative starting timer. With m_Index 2 the timer starts at
        // -0.2, so the first hop comes after 72 frames.
        m_Timer = -((float)m_Index) * 0.1f;
    }
    public override void _Step()
    {
        StepDelegate[] StepTbl = {
        /*0*/ StepInit,
        /*1*/ StepStrike,
        /*2*/ StepDamage,
        /*3*/ _StepDead,
        //
        /*4*/ _StepMove,
        /*5*/ StepCommon,
        /*6*/ StepCommon,
        /*7*/ StepCommon
        };
        Step0TblJumpEnemy(StepTbl);
    }

    // 死亡
    private void _StepDead()
    {
        StepDead();

        if(m_isAniki)
        {
            // A dying leader keeps sliding left, speeding up by 0.1 per frame to about -3, so its
            // followers still track it.
            if(m_Spd.x > -3.0f)
            {
                m_Spd.x -= 0.10f;
            }
            transform.AddPosX(m_Spd.x);

            // マップ外に出たら削除
            if(transform.position.x < -(StageRoot.MapW * 0.5f + 32.0f))
            {
                Release();
            }
        }
        else
        {
            if(m_Parent == null)
            {
                Release();
                return;
            }
            transform.SetPosX(m_Parent.transform.position.x - 8.0f - 40 * m_Index);
        }
    }

    // 移動
    private void _StepMove()
    {
        if(m_isAniki)
        {
            // 兄弟からすてらればぐれた兄
            AnmSetChk();
            m_Spd.x = -0.5f;
            transform.AddPosX(m_Spd.x);

            // マップ外に出たら削除
            if(transform.position.x < -(StageRoot.MapW * 0.5f + 32.0f))
            {
                Release();
                return;
            }
        }
        else
        {
            // 兄に追従
            AnmSetChk(4 + (m_Index & 3));
            if(m_Parent == null)
            {
                Release();
                return;
            }
            transform.SetPosX(m_Parent.transform.position.x - 8.0f - 40 * m_Index);
        }

        if(transform.position.y > m_StartPos.y)
        {
            transform.AddPosY(-1.0f);
        }
        // The timer gains 1/60 per frame. Each time it passes 1 it wraps, and the member is lifted
        // 2 above its start y, then sinks back 1 per frame.
        m_Timer += 1.0f / 60.0f;
        if(m_Timer > 1.0f)
        {
            m_Timer -= 1.0f;
            transform.SetPosY(m_StartPos.y + 2.0f);
        }
    }
}
