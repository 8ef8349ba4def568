/*
 * Runs the stage boss as a step machine. It first moves in and brakes after crossing x 0. In
 * _StepMove it then alternates between chasing a random target and retreating from it, with ySub
 * bouncing it vertically. Passing the target inside a window triggers a backward shot; passing it
 * left of center starts a dynamite run: it flies off, drops in from above at one side and attacks
 * along the floor. Being struck or finishing the attack returns it to step 5. GoDead sets Steam
 * achievements before the base death handling.
 */
using UnityEngine;
using Steamworks;

// ボス
public class wgObjEnSt5Boss : wgObjEnemy
{
    public override void _Init()
    {
        base._Init();   
    }
    public override void _Step()
    {
        StepDelegate[] StepTbl = {
        /*0*/ StepInit,
        /*1*/ _StepStrike,
        /*2*/ StepDamage,
        /*3*/ _StepDead,
        //
        /*4*/ _StepStart,
        /*5*/ _StepMove,
        /*6*/ _StepShot,
        /*7*/ _StepDynamite,
        /*8*/ _StepAttack,
        };
        Step0TblJumpEnemy(StepTbl);
    }
    public override void GoDead()
    {
        // The stage achievement is added only when GameMain.m_isNoMiss is set, and both
        // achievements are set before base.GoDead runs.
        SteamUserStats.SetAchievement("WGR_BOSS5");
        if(GameMain.m_isNoMiss)
        {
            SteamUserStats.SetAchievement("WGR_STAGE5");
        }
        base.GoDead();
    }


    // 同時にジェットパックが現れるので処理を変える
    private void _StepDead()
    {
        // Sub-step 0 sets a diagonal speed of 8. Sub-step 1 bounces inside a box (x within the
        // screen half-width minus 26, y from -48 to 92) until animation 20 ends. Sub-step 2 drifts
        // off slowly.
        switch(m_Step1)
        {
        case 0:
            {
                Step1Inc();
                DFlagHRev = false;
                m_Spd.x = 8.0f;
                m_Spd.y = 8.0f;
            }
            // Falls through so the boss already moves on the frame its speed is set.
            goto case 1;

        case 1:
            {
                AnmSetChk(20);
                transform.AddPosX(m_Spd.x);
                transform.AddPosY(m_Spd.y);

                if(transform.position.x > GameMain.ScrW * 0.5f - 26.0f)
                {
                    m_Spd.x = -Mathf.Abs(m_Spd.x);
                }
                if(transform.position.x < -(GameMain.ScrW * 0.5f - 26.0f))
                {
                    m_Spd.x = Mathf.Abs(m_Spd.x);
                }
                if(transform.position.y > 92.0f)
                {
                    m_Spd.y = -Mathf.Abs(m_Spd.y);
                }
                if(transform.position.y < -48.0f)
                {
                    m_Spd.y = Mathf.Abs(m_Spd.y);
                }
                if(AnmSync())
                {
                    // After the bounce the boss is placed at (-100, 140). Sub-step 2 then moves it
                    // right 0.2 per frame, with downward speed starting at 0.4 and growing by
                    // 0.001 each frame.
                    transform.SetPosX(-100.0f);
                    transform.SetPosY(140.0f);
                    m_Spd.x = 0.2f;
                    m_Spd.y = -0.4f;
                    Step1Inc();
                }
            }
            break;

        case 2:
            {
                AnmSetChk(21);
                m_Spd.y -= 0.001f;
                transform.AddPosX(m_Spd.x);
                transform.AddPosY(m_Spd.y);
            }
            break;
        }
    }

    // 開始
    private void _StepStart()
    {
        AnmSetChk(4);

        // Speed is reduced by m_Acc.x only while x is positive, so the boss brakes after crossing
        // center. When speed turns negative it advances to step 5 without moving that frame.
        if(transform.position.x > 0.0f)
        {
            m_Spd.x -= m_Acc.x;
            if(m_Spd.x < 0.0f)
            {
                AnmSetChk(14);
                Step0Inc();
                return;
            }
        }
        transform.AddPosX(m_Spd.x);
    }

    // 移動
    private void _StepMove()
    {
        switch(m_Step1)
        {
        // PreProc
        case 0:
            DFlagHRev = false;
            // With zero vertical speed, ySub would never move it while it is inside its band, so
            // the speed is seeded at 0.25.
            if(m_Spd.y == 0.0f)
            {
                m_Spd.y = 0.25f;
            }
            Step1Inc();
            break;

        // 接近
        case 1:
            // The target is GetRandomFPM(100) plus 40. A target to the right is chased in sub-step
            // 2; otherwise the boss retreats toward it in sub-step 3.
            m_TgtPos.x = GameMain.GetRandomFPM(100.0f) + 40.0f;
            if(transform.position.x < m_TgtPos.x)
            {
                Step1Set(2);
            }
            else
            {
                Step1Set(3);
            }
            break;

        // 追いかける
        case 2:
            AnmSetChk(6);
            ySub();
            // Speed rises by 0.0625 per frame up to about 2; from 0 that takes 32 frames.
            if(m_Spd.x < 2.0f)
            {
                m_Spd.x += 0.0625f;
            }

            if(transform.position.x > m_TgtPos.x)
            {
                // 唯一の攻撃を仕込むチャンス
                if(transform.position.x > 0.0f && transform.position.x < 100.0f)
                {
                    Step0Set(6);
                }
                else    // 逃げる
                {
                    Step1Set(1);
                }
            }
            else
            {
                transform.AddPosX(m_Spd.x);
            }
            break;

        // 逃げる
        case 3:
            AnmSetChk(7);
            ySub();
            // Reverse speed grows by 0.125 per frame to about -3.5, which takes 28 frames from
            // zero.
            if(m_Spd.x > -3.5f)
            {
                m_Spd.x -= 0.125f;
            }

            if(transform.position.x < m_TgtPos.x)
            {
                // Reaching the target left of x 0 starts the dynamite run; otherwise a new target
                // is picked.
                if(transform.position.x < 0.0f)
                {
                    Step0Set(7);
                }
                else    // アタックしなかった場合は戻る
                {
                    Step1Set(1);
                }
            }
            else
            {
                transform.AddPosX(m_Spd.x);
            }
            break;
        }
    }

    // 背後に銃
    private void _StepShot()
    {
        AnmSetChk(8);

        ySub();
        // Any rightward speed is shed at 0.0625 per frame. The boss then slides left at up to 1.5,
        // gaining 0.03125 per frame, until the gun animation ends.
        if(m_Spd.x > 0.0f)
        {
            m_Spd.x -= 0.0625f;
        }
        else if(m_Spd.x > -1.5f)
        {
            m_Spd.x -= 0.03125f;
        }
        transform.AddPosX(m_Spd.x);

        if(AnmSync())
        {
            Step0Set(5);
        }
    }

    // 画面逆側に飛んでいって
    private void _StepDynamite()
    {
        AnmSetChk(9);

        // Accelerates right by 0.25 per frame up to 4 until x passes 100, then hands over to step
        // 8.
        if(m_Spd.x < 4.0f)
        {
            m_Spd.x += 0.25f;
        }

        if(transform.position.x > 100.0f)
        {
            Step0Set(8);

        }
        transform.AddPosX(m_Spd.x);
    }

    // ダイナマイトアタック
    private void _StepAttack()
    {
        switch(m_Step1)
        {
        case 0:
            Step1Inc();
            break;

        case 1:
            // Brakes toward zero by 0.2 per frame from either side, using animation 6 or 7 by
            // direction. The sub-step ends on the frame speed reaches or crosses zero.
            if(m_Spd.x > 0.0f)
            {
                AnmSetChk(6);
                m_Spd.x -= 0.2f;
                if(m_Spd.x <= 0.0f)
                {
                    Step1Inc();
                }
            }
            else
            {
                AnmSetChk(7);
                m_Spd.x += 0.2f;
                if(m_Spd.x >= 0.0f)
                {
                    Step1Inc();
                }
            }
            transform.AddPosX(m_Spd.x);
            break;

        case 2:
            AnmSetChk(10);
            // Rises at the vertical speed left over from ySub until above 200. It then reappears
            // at x 190 or -190, chosen at random.
            transform.AddPosY(m_Spd.y);
            if(transform.position.y > 200.0f)
            {
                transform.SetPosX(GameMain.GetRandom(2) == 0 ? 190.0f : -190.0f);
                Step1Inc();
            }
            break;

        case 3:
            AnmSetChk(11);
            transform.AddPosY(m_Spd.y);
            // Position moves before the speed gains m_Acc.y. The fall ends with the boss clamped
            // at y -78.
            m_Spd.y += m_Acc.y;
            if(transform.position.y < -78.0f)
            {
                transform.SetPosY(-78.0f);
                Step1Inc();
            }
            break;

        case 4:
            AnmSetChk(12);
            XCalcMuki(m_Spd.x);
            AttackSub();

            // After leaving the map by 32, the boss is reset to y 0, its start depth and zero
            // speed, and returns to the move step.
            if(ChkMapBorderX(32))
            {
                AnmSetChk(14);
                transform.SetPosY(0.0f);
                transform.SetPosZ(m_StartPos.z);
                m_Spd.x = 0.0f;
                m_Spd.y = 0.0f;
                Step0Set(5);
            }
            break;
        }
    }

    // 死亡
    private void _StepStrike()
    {
        // Falls under m_Acc.y while the hit animation plays, then returns to step 5. Vertical
        // speed is kept, so ySub carries on from it.
        AnmSetChk();
        transform.AddPosY(m_Spd.y);
        m_Spd.y += m_Acc.y;

        if(AnmSync())
        {
            AnmSetChk(14);
            transform.SetPosZ(m_StartPos.z);
            m_Spd.x = 0.0f;
            Step0Set(5);
        }
    }


    // Y軸移動処理
    private void ySub()
    {
        // Above 60 the speed is forced to -0.5 and below -20 to 0.25; inside the band the current
        // speed is kept. The result is an oscillation between those heights.
        if(transform.position.y > 60.0f)
        {
            m_Spd.y = -0.5f;
        }
        if(transform.position.y < -20.0f)
        {
            m_Spd.y = 0.25f;
        }
        transform.AddPosY(m_Spd.y);
    }
}
