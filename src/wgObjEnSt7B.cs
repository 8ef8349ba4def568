//////////////////////////////////////////////////////////////////////
// wgオブジェクト 敵キャラクタ-ボス別 ステージ北東7
//////////////////////////////////////////////////////////////////////

using UnityEngine;

//北東7雲3体目（風船の袋）
public class wgObjEnSt7B : wgObjEnemy {
	private float m_Timer;
    private float m_SpdX;
    private float m_AccX;
    private Vector3 m_Pos;
    /// <summary>
    /// HP snapshot. When HP falls 4 or more below it, the speed-up step starts; the snapshot is
    /// refreshed when that step's animation finishes.
    /// </summary>
    private float m_HPBackUp;

    //--------------------------------------------------
    // コンストラクタ		
	public wgObjEnSt7B() {}

    //--------------------------------------------------
    // 初期化
    public override void _Init() {
        base._Init();
    }

    //--------------------------------------------------
    // 加算
    public override void _Step()
    {
        // Table index equals step number: 0 init, 1 common, 2 damage, 3 dead, 4 drift, 5 speed-up.
        StepDelegate[] tbl =
		{
            _StepInit, StepCommon, StepDamage,StepDead,
			_StepMove,_StepSpdUp,
		};
		Step0TblJumpEnemy(tbl);
    }

    private void _StepInit()
    {
        StepInit();
        m_HPBackUp = m_HP;
        // The start point is applied with the world setters, then read back as a local position.
        // m_Pos is that local base, which both move steps advance before adding the bob.
        transform.SetPosX(m_StartLocalPos.x);
        transform.SetPosY(m_StartLocalPos.y);
        m_Pos = transform.localPosition;
    }

    private void _StepMove()
    {
        AnmSetChk();

        m_Pos.x += m_Spd.x;

        // m_Timer wraps within 0 to 1, giving one bob per 80 frames with an amplitude of 12.5
        // rounded to whole units.
        m_Timer += 1.0f / 80.0f;
        m_Timer -= (int)m_Timer;
        int sin = Mathf.RoundToInt(Mathf.Sin(m_Timer * Mathf.PI * 2) * 12.5f);

        //HPが減ったらSpeed Up
        if (m_HPBackUp >= m_HP + 4)
        {
            m_SpdX = 1;
            Step0Set(5);
        }

        //画面の縦中央付近にいる間は弾を撃つ
        if(Mathf.Abs(transform.position.y) < 100.0f){
           ShotGen();
        }

        transform.SetLocalPosX(m_Pos.x);
        transform.SetLocalPosY(m_Pos.y + sin);
    }

    private void _StepSpdUp()
    {
        AnmSetChk();
        if (AnmSync())
        {
            m_HPBackUp = m_HP;

            Step0Set(4);
            return;
        }

        // m_SpdX starts at 1 and is multiplied by m_Acc.x each frame, so it fades out when m_Acc.x
        // is below 1. It is extra speed on top of m_Spd.x and is never allowed below 0.
        m_SpdX *= m_Acc.x;
        if (m_SpdX <= 0)
        {
            m_SpdX = 0;
        }

        m_Pos.x += (m_Spd.x + m_SpdX);

        //ユラユラしているように見せる処理
        m_Timer += 0.015f;
        m_Timer -= (int)m_Timer;
        int sin = Mathf.RoundToInt(Mathf.Sin(m_Timer * Mathf.PI * 2) * 5.5f);


        ShotGen();

        transform.SetLocalPosX(m_Pos.x);
        transform.SetLocalPosY(m_Pos.y + sin);
    }

    //弾の生成
    void ShotGen()
    {
        // Anm3 works as a one-shot trigger raised by the animation. Clearing it here makes each
        // raise produce exactly one shot.
        if (ChkAtb(AtbBit.Anm3))
        {
            ResetAtb(AtbBit.Anm3);
            // The shot spawns 18 left, 12 up and 1 nearer in z than this object, and drifts left
            // at 0.1 per frame.
            GameObject obj = ObjGen("ObjEnST3CShot", transform.position + new Vector3(-18.0f, 12, -1), 0);
            obj.GetComponent<wgObjEnShot>().m_Spd.x = -0.1f;
        }
    }

}
