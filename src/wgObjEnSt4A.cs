/*
 * Runs one stage-four formation enemy through a table indexed by Step0: it moves toward the screen
 * centre, passes through two shared common steps, slides down past its target height, keeps going
 * until it passes a stored x, then heads off and is released far off screen. Step0Inc moves to the
 * next table entry and Step0Set jumps by index, so the table order must not change.
 */
using UnityEngine;

//==============================================================
//
//　小波専用オブジェクト
//
//==============================================================


//==============================================================
//
//　ステージ４編隊データ
//
//==============================================================
public class wgObjEnSt4A : wgObjEnemy
{
    private float m_Timer;
	
    public override void _Init()
    {
        base._Init();
    }

    public override void _Step()
    {
		//--------------------------------------------------
        StepDelegate[] Table = {
			
			StepInit,
			StepStrike,
			
			//
			// 探査機波状攻撃
			//
			_StepDead,			// 通常死
			_StepJDead,			// ジャンピング破壊状態
			
			_StepInit,			// 初期
			_StepRun1,			// 真ん中までなめらかに移動
			StepCommon,			// ギア上昇下降
			StepCommon,
			_StepSuberi,		// 降りてくる
			_StepTgtPos,		// 一定量かわす
			_StepShot			// 飛び出したので射撃
		};

        //-----------------------------
        Step0TblJumpEnemy(Table);
    }

    // 通常死
    private void _StepDead()
    {
        AnmSetChk();
        if (AnmSync()) Release();
    }

    // ジャンプしながら壊れる
    private void _StepJDead()
    {
        // Once the fall reaches the target height, index 2 (_StepDead) takes over and releases the
        // object when its animation ends.
        if (transform.position.y <= m_TgtPos.y)
        {
            Step0Set(2);
            return;
        }

        AnmSetChk();

        // 落下するだけ
        m_Spd.y += -0.02f;
        transform.AddPosY(m_Spd.y);
    }

    private void _StepInit()
    {
        Step0Inc();
    }

    // 画面中央まで移動中
    private void _StepRun1()
    {
        AnmSetChk();

        CommonMove();

        if (ChkCenterMukiX(-70))
        {
            Step0Inc();
        }
    }


    // 降りてくる
    private void _StepSuberi()
    {
        AnmSetChk();

        XCalcMuki(m_Spd.x);
        transform.AddPosY(m_Spd.y);

        if (transform.position.y < m_TgtPos.y)
        {
            Step0Inc();
        }
    }

    // 一定量かわす
    private void _StepTgtPos()
    {
        AnmSetChk();

        XCalcMuki(m_Spd.x);

        // With m_Spd.x zero or negative, this step never advances. Mirrored enemies move toward
        // smaller x, so their exit test is reversed.
        if (m_Spd.x > 0)
        {
            if (m_DFlagHRev)
            {
                if (transform.position.x < m_Yobi.x)
                {
                    Step0Inc();
                }
            }
            else
            {
                if (transform.position.x > m_Yobi.x)
                {
                    Step0Inc();
                }
            }
        }
    }
	
	// 飛び出したので射撃
    private void _StepShot()
    {
        AnmSetChk();

        XCalcMuki(m_Spd.x);

        // 画面外に行ったら消して終わり
        if (ChkCenterMukiX(100))
        {
            Release();
        }
    }
}
