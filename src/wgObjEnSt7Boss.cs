//////////////////////////////////////////////////////////////////////
// wgオブジェクト 敵キャラクタ-ボス別 ステージ北東7
//
// 2025/6/23製作
//////////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Linq;

//--------------------------------------------------
//北東第7エリア雲2体目（羽根のある雲）本体
public class wgObjEnSt7Boss : wgObjEnemy {

    public GameObject m_ObjCover;

    private float m_Timer;
    /// <summary>
    /// m_Yurashi scales the body's wave from 0 to 1 and moves by m_YurashiSpd each frame.
    /// </summary>
    private float m_Yurashi;
    private float m_YurashiSpd;
    /// <summary>
    /// Grows toward 1 in the dead step. It widens and speeds up the horizontal wave while
    /// flattening the vertical one.
    /// </summary>
    private float m_DeadYurashi;
    private float m_HanarePosX;

    /// <summary>
    /// Vertical shake factor. It eases toward 2 while m_TateYureHigh is set, otherwise toward 1.
    /// </summary>
    private float m_TateYure;
    private bool m_TateYureHigh;

    /// <summary>
    /// Static, so other objects can read them without a reference. They are reset in _Init because
    /// statics outlive any single boss.
    /// </summary>
    public static int m_ZakoCount;
    public static bool m_ZakoAtk;

    /// <summary>
    /// Steps only move m_Tgt; _Step eases m_Pos 5% toward it each frame and adds the wave on top.
    /// </summary>
    private Vector3 m_Pos;
    private Vector3 m_Tgt;

    /// <summary>
    /// Counts attack choices; on every second one the zako attack is allowed.
    /// </summary>
    private int m_AtkCount;

    /// <summary>
    /// Frames left before another barrier hit effect may play.
    /// </summary>
    private int m_DmgEffectCount;
                                                    
    //--------------------------------------------------
    // コンストラクタ		
	public wgObjEnSt7Boss() {}

    /// <summary>
    /// Centre for the orbiting balls. It trails the body by easing 5% per frame.
    /// </summary>
    [System.NonSerialized]
    public Vector3 m_BallCnt;
    [System.NonSerialized]
    public float m_BallTimer;
    [System.NonSerialized]
    public float m_BallDamage;

    /// <summary>
    /// Raised for the length of the gatling animation; the gatling part watches it.
    /// </summary>
    [System.NonSerialized]
    public bool isGatling;

    /// <summary>
    /// 0 while the barrier is up, 1 after the second gun dies (balls return), 2 once the barrier is
    /// down. SetDamage only reduces HP at 2.
    /// </summary>
    [System.NonSerialized]
    public int m_BarrierStep;
    [System.NonSerialized]
    public int m_GunDeadCount;

    //--------------------------------------------------
    // 初期化
    public override void _Init() {
        base._Init();
        m_ZakoCount = 0;
        m_ZakoAtk = false;
    }

    //--------------------------------------------------
    // 加算
    public override void _Step() {
        // Table index equals step number: 0 init, 1 strike, 2 damage, 3 dead, 4 entry, 5 choose
        // attack, 6 empty, 7 gun lost, 8 barrier dropping, 9 common, 10 gatling, 11 winder, 12
        // zako spawn, 13 zako attack.
        StepDelegate[] tbl =
		{
            _StepInit,StepStrike, StepDamage,_StepDead,
            _StepStart,_StepWaitYoru,_StepWaitHanare,_StepGunDamage,_StepNoGuard,StepCommon,
            _StepGatling, _StepWinder, _StepZako,_StepZakoAttack,
		};
		Step0TblJumpEnemy(tbl);
        if (m_DmgEffectCount > 0) { m_DmgEffectCount--;}

        //尾びれのようにウェーブさせる
        if (m_YurashiSpd < 0)
        {
            m_Yurashi += m_YurashiSpd;
            if (m_Yurashi < 0) { m_Yurashi = 0; }
        }
        if (m_YurashiSpd > 0)
        {
            m_Yurashi += m_YurashiSpd;
            if (m_Yurashi > 1) { m_Yurashi = 1; }
        }

        m_TateYure = Mathf.Lerp(m_TateYure, m_TateYureHigh ? 2f : 1f,0.1f);

        //縦揺れの動き
        m_Timer += 0.0015f * m_TateYure * m_TateYure 
            * (1 + m_DeadYurashi * 1.5f);
        m_Timer -= (int)m_Timer;

        m_Pos = Vector3.Lerp(m_Pos, m_Tgt, 0.05f);

        // X swings at twice the frequency of Y. X amplitude is 24 times m_Yurashi, up to four
        // times more when dead; Y amplitude is 10 times m_Yurashi times m_TateYure, shrinking to 0
        // as m_DeadYurashi reaches 1.
        transform.SetLocalPosX(m_Pos.x 
            + Mathf.Sin(m_Timer * 4.0f * Mathf.PI) * 24 * m_Yurashi 
                * (1 + m_DeadYurashi * 3));
        transform.SetLocalPosY(m_Pos.y 
            + Mathf.Sin(m_Timer * 2.0f * Mathf.PI) * 10 * m_Yurashi * m_TateYure
                * (1 - m_DeadYurashi));

        //攻撃の球体表示
        m_BallCnt = Vector3.Lerp(m_BallCnt, transform.position 
            + new Vector3(0, 0, 0), 0.05f);

        // The three balls share this timer, which completes one lap every 100 frames.
        m_BallTimer += 1.0f / 100.0f;
        m_BallTimer -= (int)m_BallTimer;

        // GunDamage sets this to 1; it decays by 0.1 per frame, so the balls' hit pulse lasts 10
        // frames.
        if (m_BallDamage > 0)
        {
            m_BallDamage -= 0.1f;
            if(m_BallDamage < 0) { m_BallDamage = 0; }
        }
    }

    public override void GoDead()
    {
        // Unlocks the boss achievement, plus the stage one when GameMain.m_isNoMiss is set.
        Steamworks.SteamUserStats.SetAchievement("WGR_BOSS7");
        if (GameMain.m_isNoMiss)
        {
            Steamworks.SteamUserStats.SetAchievement("WGR_STAGE7");
        }
        base.GoDead();

        // Attack flags are cleared so the gatling part and other readers of m_ZakoAtk stop.
        isGatling = false;
        m_TateYureHigh = false;
        m_ZakoAtk = false;
    }
    // バリア中はダメージを受けずエフェクトのみ出す
    public override void SetDamage(wgObjPlayer m_Player, float Damage, wgObjCharacter.AtbBit Bit, int Combo = 1)
    {
        // The force-clear flag sets the barrier down for good, so later hits take damage normally.
        if(m_BarrierStep == 2 || GameMain.GetForceBossClearFlag())
        {
            m_BarrierStep = 2;
            base.SetDamage(m_Player, Damage, Bit, Combo);
        }
        else {
            // Blocked hits play a sound and effect at most once every 6 frames.
            if(m_DmgEffectCount == 0)
            {
                m_DmgEffectCount = 6;
                SoundManager.StartSound(16513);
            GameObject objEffect1 = ObjGen("ObjEffNew", transform.position, 0);
            wgObjEffNew effect = objEffect1.GetComponent<wgObjEffNew>();
            effect.SetPram(null, 0, new Vector3(0, 1, 0), Vector3.zero
                , 151
                , 0, 0, 0);
            }
        }
    }

    public void GunDead(int Idx)
    {
        if (ChkAtb(AtbBit.Dead)) { return; }

        // Gun 0 pushes the body with speed -6, any other gun with +6. _StepGunDamage multiplies
        // this by 0.95 each frame before adding it to m_Tgt.x, so the total shift is 6·0.95/0.05 =
        // 114 units.
        m_Spd.x = (Idx == 0) ? -6 : 6;
        isGatling = false;
        m_ZakoAtk = false;
        m_GunDeadCount++;
        Step0Set(7);
    }

    public void GunDamage(int Idx)
    {
        if (ChkAtb(AtbBit.Dead)) { return; }

        m_BallDamage = 1;
    }

    private void _StepInit()
    {
        StepInit();

        // The body starts 200 below centre; _StepStart raises the target to 60 when the animation
        // sets Anm3.
        m_Pos.y = -200;
        m_Tgt.y = -200;
    }

    private void _StepDead()
    {
        AnmSetChk();

        // In this step m_Spd.x is the ramp rate of the death shake, capped at 1. The target y
        // moves by m_Spd.y, which grows by m_Acc.y each frame.
        m_DeadYurashi += m_Spd.x;
        if (m_DeadYurashi > 1) { m_DeadYurashi = 1; }

        m_Tgt.y += m_Spd.y;
        m_Spd.y += m_Acc.y;
    }
    private void _StepStart()
    {
        AnmSetChk();

        if (ChkAtb(AtbBit.Anm3))
        {
            m_Tgt.y = 60;
        }
    }

    //次の攻撃を選ぶ
    private void _StepWaitYoru()
    {
        // Animation 5 plays while the barrier is up or dropping, 6 once it is down.
        AnmSetChk((m_BarrierStep != 2) ? 5 : 6);

        m_Tgt.y = 60;

        //尾びれのようにウェーブさせる機能を使う
        m_YurashiSpd = +0.01f;

        wgObjPlayer pl = GetNearPlayerX();
        if (pl)
        {
            // The target moves 1 unit per frame toward the nearest player's x, with random jitter
            // from GetRandomFPM(10), and is held within ±150.
            m_Tgt.x += ((pl.transform.position.x - transform.position.x + GameMain.GetRandomFPM(10)) > 0) ? 1 : -1;
        }
        m_Tgt.x = Mathf.Min(150, m_Tgt.x);
        m_Tgt.x = Mathf.Max(-150, m_Tgt.x);

        if (AnmSync())
        {
            //ザコの数が多ければ2回に1回ザコアタック
            m_AtkCount++;
            // With 10 or more zako, every even-numbered choice goes to the zako attack. Otherwise
            // the next step is 10 plus GetRandom(2).
            if (m_ZakoCount >= 10 && (m_AtkCount & 1) == 0)
            {
                Step0Set(13);
                return;
            }

            Step0Set(10 + GameMain.GetRandom(2));
        }
    }

    //ダメージと放し状態から選ぶ
    private void _StepWaitHanare()
    {

    }

    private void _StepGatling()
    {
        m_Tgt.y = 90;
        isGatling = true;
        AnmSetChk();
        if (AnmSync())
        {
            // The flag drops when the animation ends, and the body goes on to spawn zako.
            isGatling = false;
            Step0Set(12);
        }
    }

    private void _StepWinder()
    {
        m_Tgt.y = 40;
        AnmSetChk();
        if (ChkAtb(AtbBit.Anm3))
        {
            ResetAtb(AtbBit.Anm3);
            // The dash starts at speed 6 away from the side the target is on and decelerates by
            // 0.12 per frame. Going from 6 to -6 takes 100 frames, and the applied move is clamped
            // to ±2 per frame.
            if (m_Tgt.x > 0)
            {
                m_Spd.x = -6;
                m_Acc.x = +0.12f;
            }

            else
            {
                m_Spd.x = 6;
                m_Acc.x = -0.12f;
            }
        }

        m_Spd.x += m_Acc.x;
        float tmp = Mathf.Min(2, m_Spd.x);
        tmp = Mathf.Max(-2, tmp);
        m_Tgt.x += tmp;

        if (AnmSync())
        {
            Step0Set(12);
        }
    }

    //ザコ出現
    private void _StepZako()
    {
        // With more than 16 zako, spawning is skipped and the body returns to choosing.
        if(m_ZakoCount > 16) {
            Step0Set(5);
            return;
        }

        // Step1 makes the animation start only once. It is 12 on the right half of the screen, 13
        // on the left, plus 2 once the barrier is down.
        if(Step1() == 0)
        {
            Step1Inc();
            AnmSetChk(((transform.position.x >= 0) ? 12 : 13) + ((m_BarrierStep != 2) ? 0 : 2));
                                      //12 or 13
        }
        if (AnmSync())
        {
            Step0Set(5);
        }
    }

    //ザコアタック状態に移行
    private void _StepZakoAttack()
    {
        AnmSetChk(16);
        // For the length of this animation the body shakes harder and m_ZakoAtk tells the zako to
        // attack.
        m_TateYureHigh = true;
        m_ZakoAtk = true;
        if (AnmSync())
        {
            m_TateYureHigh = false;
            m_ZakoAtk = false;

            Step0Set(12);
        }
    }
    private void _StepGunDamage()
    {
        AnmSetChk();
        m_Spd.x *= 0.95f;
        m_Tgt.x += m_Spd.x;
        m_TateYureHigh = false;

        // Losing the second gun starts lowering the barrier, which sends the balls back to their
        // outer orbit.
        if (m_GunDeadCount == 2)
        {
            m_BarrierStep = 1;
        }

        if (AnmSync())
        {
            // After the second gun, the body moves to the barrier-dropping step; otherwise it
            // returns to choosing.
            if(m_GunDeadCount == 2)
            {
                Step0Set(8);
            }
            else
            {
                Step0Set(5);
            }
        }
    }

    private void _StepNoGuard()
    {
        AnmSetChk();

        // The target moves 2 per frame toward x 0, stepping across it back and forth once it
        // arrives. At the end of the animation the barrier is down, which also kills the balls.
        if(m_Tgt.x < 0)
        {
            m_Tgt.x += 2;
        }

        else
        {
            m_Tgt.x -= 2;
        }

        if (AnmSync())
        {
            m_BarrierStep = 2;
            Step0Set(5);
        }
    }
}
