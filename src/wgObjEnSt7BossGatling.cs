//////////////////////////////////////////////////////////////////////
// wgオブジェクト 敵キャラクタ-ボス別 ステージ北東7
//
// 2025/6/23製作
//////////////////////////////////////////////////////////////////////

using UnityEngine;

//--------------------------------------------------
//北東第7エリア雲2体目（羽根のある雲）ガトリング
public class wgObjEnSt7BossGatling : wgObjEnemy {

    /// <summary>
    /// Boss whose isGatling flag drives this part's steps and whose damage visuals this part
    /// mirrors.
    /// </summary>
    public wgObjEnSt7Boss m_St7Boss;

    //--------------------------------------------------
    // コンストラクタ		
	public wgObjEnSt7BossGatling() {}

    //--------------------------------------------------
    // 初期化
    public override void _Init() {
        base._Init();
    }

    //--------------------------------------------------
    // 加算
    public override void _Step()
    {
        // Table index equals step number: 0 init, 1 strike, 2 damage, 3 dead, 4 wait, 5 shoot, 6
        // common.
        StepDelegate[] tbl =
		{
            StepInit,StepStrike, StepDamage,StepDead,
            _StepWait,_StepShot, StepCommon
		};
		Step0TblJumpEnemy(tbl);
    }

    //ボスのダメージ演出を同調させる

    public override void _PostStep()
    {
        // Before the base post-step, the boss's damage flash, hit position, dying flash and stun
        // values are copied so the part flashes and stuns with the body. Without a boss reference
        // this is skipped.
        if (m_St7Boss)
        {
            m_DmgFlash = m_St7Boss.m_DmgFlash;
            m_DmgPosWld = m_St7Boss.m_DmgPosWld;

            m_DyingFlash = m_St7Boss.m_DyingFlash;
            m_Shibire = m_St7Boss.m_Shibire;
            m_ShibireFlash = m_St7Boss.m_ShibireFlash;
        }
        base._PostStep();
    }

    private void _StepWait()
    {
        AnmSetChk();
        // Waits until the boss raises isGatling, then starts shooting.
        if (m_St7Boss.isGatling)
        {
            Step0Set(5);
        }
    }   

    private void _StepShot()
    {
        AnmSetChk();

        // When the boss clears isGatling, shooting stops and the part moves to the common step.
        if (!m_St7Boss.isGatling)
        {
            Step0Set(6);
        }
    }
}
