//////////////////////////////////////////////////////////////////////
// wgオブジェクト 敵キャラクタ-ボス別 ステージ北東7
//
// 2025/6/23製作
//////////////////////////////////////////////////////////////////////

using UnityEngine;

//--------------------------------------------------
//北東第7エリア雲2体目（羽根のある雲）周回する球
public class wgObjEnSt7BossBall : wgObjEnemy {

    public wgObjEnSt7Boss m_St7Boss;
    public int m_Idx;

    /// <summary>
    /// Orbit radius runs from 35 to 80. m_RadPar 1 gives 80, and the square of m_RadPar makes the
    /// approach ease in.
    /// </summary>
    const float m_RadMax = 80.0f;
    const float m_RadMin = 35.0f;

    float m_Rad = m_RadMax;
    float m_RadPar = 1.0f;

    //--------------------------------------------------
    // コンストラクタ		
	public wgObjEnSt7BossBall() {}

    //--------------------------------------------------
    // 初期化
    public override void _Init() {
        base._Init();
    }

    //--------------------------------------------------
    // 加算
    public override void _Step()
    {
        // Table index equals step number: 0 init, 1 strike, 2 damage, 3 dead, 4 common, 5 shrink,
        // 6 return.
        StepDelegate[] tbl =
		{
            StepInit,StepStrike, StepDamage,_StepDead, StepCommon,
            _StepShot,_StepModori
		};

        // Once the boss's barrier is down, each ball marks itself dead and enters step 3 before
        // the step dispatch.
        if (!ChkAtb(AtbBit.Dead) && m_St7Boss.m_BarrierStep == 2)
        {
            SetAtb(AtbBit.Dead);
            Step0Set(3);
        }

        Step0TblJumpEnemy(tbl);

        Vector3 pos = m_St7Boss.m_BallCnt;
        // Three balls are a third of a lap apart by index, all sharing the boss's timer.
        float timer = m_St7Boss.m_BallTimer + m_Idx * (1.0f / 3.0f);
        // Example: m_RadPar 0.5 gives 35 + 45·0.25 = 46.25.
        float val = Mathf.Lerp(m_RadMin, m_RadMax, m_RadPar * m_RadPar);

        // Tmp is the fractional part of 3·m_BallDamage, so as the damage value decays from 1 the
        // radius bulges in a sawtooth pulse. At 0.9, Tmp is 0.7 and adds 0.49·12·0.9 ≈ 5.3.
        float Tmp = m_St7Boss.m_BallDamage * 3.0f;
        Tmp -= (int)Tmp;

        val += Tmp * Tmp * 12 * m_St7Boss.m_BallDamage;

        m_DmgFlash = m_St7Boss.m_BallDamage;

        pos.x += Mathf.Cos(timer * Mathf.PI * 2) * val;
        pos.y += Mathf.Sin(timer * Mathf.PI * 2) * val;

        transform.SetPosX(pos.x);
        transform.SetPosY(pos.y);

        // Once any gun has been destroyed, m_Dying is held at 100.
        if(m_St7Boss.m_GunDeadCount != 0)
        {
            m_Dying = 100;
        }
    }

    /// <summary>
    /// The base SetDamage is not called, so balls lose no HP. A hit while common and the barrier is
    /// fully up starts the shrink step.
    /// </summary>
    public override void SetDamage(wgObjPlayer m_Player, float Damage, wgObjCharacter.AtbBit Bit, int Combo = 1)
    {
        SoundManager.StartSound(32798);

        if(Step0() == 4 && m_St7Boss.m_BarrierStep == 0)
        {
            Step0Set(5);
        }
    }

    private void _StepDead()
    {
        AnmSetChk(1 + m_Idx);
    }
    private void _StepShot()
    {
        AnmSetChk();

        // The shrink takes 100 frames to reach the inner radius and holds there until the boss's
        // barrier step becomes 1.
        m_RadPar -= 0.01f;
        if (m_RadPar < 0) { m_RadPar = 0; }

        if (m_St7Boss.m_BarrierStep == 1)
        {
            Step0Set(6);
        }
    }
    private void _StepModori()
    {
        AnmSetChk();

        // Growing at 0.03 per frame, the ball returns to the outer radius in about 34 frames, then
        // goes back to step 4.
        m_RadPar += 0.03f;
        if (m_RadPar > 1) 
        {
            m_RadPar = 1;
            Step0Set(4);
        }
    }
}
