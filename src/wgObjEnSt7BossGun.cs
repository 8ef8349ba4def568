//////////////////////////////////////////////////////////////////////
// wgオブジェクト 敵キャラクタ-ボス別 ステージ北東7
//
// 2025/6/23製作
//////////////////////////////////////////////////////////////////////

using UnityEngine;

//--------------------------------------------------
//北東第7エリア雲2体目（羽根のある雲）砲台単体
public class wgObjEnSt7BossGun : wgObjEnemy {

    public wgObjEnSt7Boss m_St7Boss;
    /// <summary>
    /// Index passed to the boss. Index 0 pushes the body with speed -6, any other index with +6.
    /// </summary>
    public int m_Idx;

    //--------------------------------------------------
    // コンストラクタ		
	public wgObjEnSt7BossGun() {}

    //--------------------------------------------------
    // 初期化
    public override void _Init() {
        base._Init();
    }

    //--------------------------------------------------
    // 加算
    public override void _Step()
    {
        StepDelegate[] tbl =
		{
            StepInit,StepStrike, StepDamage,StepDead, StepCommon
		};
		Step0TblJumpEnemy(tbl);
    }

    /// <summary>
    /// The base death runs first, then the boss counts the loss. The second loss starts lowering
    /// the boss's barrier.
    /// </summary>
    public override void GoDead()
    {
        base.GoDead();
        m_St7Boss.GunDead(m_Idx);
    }

    /// <summary>
    /// After normal damage, each hit sets the boss's m_BallDamage to 1, which makes the orbiting
    /// balls pulse and flash.
    /// </summary>
    public override void SetDamage(wgObjPlayer m_Player, float Damage, wgObjCharacter.AtbBit Bit, int Combo = 1)
    {
        base.SetDamage(m_Player, Damage, Bit, Combo);

        m_St7Boss.GunDamage(m_Idx);
    }
}
