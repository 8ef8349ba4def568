/*
 * Player variant built around a charged shot. While the shot input is held, StepShot raises
 * m_PowTimer through IncPowTimer, and RefreshCursor maps the timer to a power level 0–6 and a
 * pattern of polar offsets in m_CurPos. On release, one projectile per pattern entry is launched
 * toward the cursor plus that offset. _PostStep resets the charge outside main steps 2 and 5 and
 * refreshes the pattern outside step 5. A rolling move and a jump attack that tests enemy shots
 * against m_AtkRect through ShotAtkShot round it out.
 */
using System;
using Steamworks;
using UnityEngine;

public class wgObjPlayerDoris : wgObjPlayer
{
    private int m_Taiki;
    private float m_PowTimer;
    public int m_Pow;

    /*
     * 照準の配置
     */
    public Vector2[] m_CurPos = CurPos0;

    /*
     * 1部のパターン以外はパワーを0に戻す
     */
    public override void _PostStep()
    {
        base._PostStep();
        if (Step0() != 2 && Step0() != 5)
        {
            ResetPow();
        }
        if (Step0() != 5)
        {
            RefreshCursor();
        }
    }

    /*
     * ロリング
     */
    protected override void StepRolling()
    {
        // Grounded for the whole roll; m_Taiki is zeroed on every tick.
        YGround();
        LookClear();
        m_Taiki = 0;

        switch (m_Step1)
        {

            // 初期化
            case 0:

                // 向きセット
                if (PadLev(3))
                {
                    Muki2Pad();
                }
                else
                {
                    // Without left/right input the player faces the cursor: DFlagHRev is true when
                    // the player is to its right.
                    DFlagHRev = (transform.position.x > m_ObjCurosr.transform.position.x);
                }

                // フレーム準備
                ResetAtb(AtbBit.Anm3);
                // Anm3 was cleared just before, so sub-step 1 only sees it once it is set again
                // after this point.
                Step1Inc();

                break;


            // ローリング開始待ち
            case 1:
                AnmSetChk(78);

                // 移動
                XCalcMuki(m_Spd.x, true);

                // ローリング発動開始
                if (PadLev(128) == false && ChkAtb(AtbBit.Anm3))
                {
                    // Releasing bit 128 with Anm3 set starts the roll; this test comes before the
                    // shot-release test, so it wins when both happen in one tick.
                    Step1Inc();
                    break;
                }

                // 通常終了
                if (!PadLev(16))
                {
                    ClearLasso();
                    Muki2Cur();
                    GoShot();
                }

                break;


            // ローリング
            case 2:
                AnmSetChk(79);

                // ローリング発動中
                if(ChkRolling()) {
                    break;
                }

                // 移動
                XCalcMuki(m_Spd.x, true);


                // 通常終了
                if (AnmSync() || !PadLev(16))
                {
                    ClearLasso();
                    Muki2Cur();
                    GoShot();
                }

                break;
        }

    }

    /*
     * 弾発射
     */
    private void ShotGenSub(float OfsX, float OfsY, int Index)
    {
        // Projectiles start 32 units above the player's position.
        Vector3 _Pos = transform.position + new Vector3(0f,32f,0f);

        GameObject _Obj = ObjGen("ObjPlShotDoris", _Pos);
        if(_Obj) {
            wgObjPlShotDoris _ObjSub = _Obj.GetComponent<wgObjPlShotDoris>();
            _ObjSub.SetTarget(m_ObjCurosr.transform.position + new Vector3(OfsX, OfsY, 0f));
            _ObjSub.m_Player = this;
            // Each projectile carries power level plus one as its combo, 1 to 7.
            _ObjSub.m_Combo = (m_Pow + 1);
            _ObjSub.m_Index = Index;
        }
    }

    /// <summary>
    /// Patterns indexed by power: pattern N has N+1 entries of (angle in degrees, radius); in
    /// GetCurPos angle 0 points along +y and 90 along +x.
    /// </summary>
    private static Vector2[] CurPos0 = new Vector2[1] { new Vector2(0f, 0f) };
    private static Vector2[] CurPos1 = new Vector2[2]
    {
        new Vector2(90f, 16f),
        new Vector2(270f, 16f)
    };
    private static Vector2[] CurPos2 = new Vector2[3]
    {
        new Vector2(180f, 16f),
        new Vector2(60f, 16f),
        new Vector2(-60f, 16f)
    };
    private static Vector2[] CurPos3 = new Vector2[4]
    {
        new Vector2(0f, 32f),
        new Vector2(180f, 32f),
        new Vector2(90f, 32f),
        new Vector2(270f, 32f)
    };
    private static Vector2[] CurPos4 = new Vector2[5]
    {
        new Vector2(0f, 0f),
        new Vector2(45f, 48f),
        new Vector2(135f, 48f),
        new Vector2(225f, 48f),
        new Vector2(315f, 48f)
    };
    private static Vector2[] CurPos5 = new Vector2[6]
    {
        new Vector2(0f, 20f),
        new Vector2(120f, 20f),
        new Vector2(-120f, 20f),
        new Vector2(180f, 40f),
        new Vector2(60f, 40f),
        new Vector2(-60f, 40f)
    };
    private static Vector2[] CurPos6 = new Vector2[7]
    {
        new Vector2(0f, 0f),
        new Vector2(0f, 32f),
        new Vector2(60f, 32f),
        new Vector2(120f, 32f),
        new Vector2(180f, 32f),
        new Vector2(240f, 32f),
        new Vector2(300f, 32f)
    };

    /*
     * 攻撃本体
     */
    protected override void StepShot()
    {
        // Set before the priority checks, so it stays on even in a tick where another action takes
        // over.
        SetFlag(Flag.MoveCursor);

        // コンボの保存
        int _Combo = m_Combo;
        // Zeroed while other actions are checked; it is restored only if the shot continues.
        m_Combo = 0;

        // ダメージ判定ON
        SetFlag(Flag.Judge);

        FlashStrike();

        // ボム発動
        if (ChkBomb()) {
            return;
        }

        // ローリング発動
        if (ChkRolling())
        {
            return;
        }

        // ラッソ発動
        if (ChkLasso()) {
            return;
        }

        // 攻撃フラッシュ発動
        if (ChkStrike()) {
            return;
        }

        // ジャンプ発動
        if (ChkJump()) {
            return;
        }

        YGround();

        // コンボの戻し
        m_Combo = _Combo;

        // パターン
        m_DFlagHRev = false;

        // カーソルの位置
        Vector3 _CurPos = m_ObjCurosr.transform.position - transform.position;
        // More than 64 left of the player gives 1, more than 64 right gives 2, else 0; a cursor
        // 100 to the left gives charge animation 33 and fire animation 49.
        int _DirType = 0;
        if (_CurPos.x < -64f)   // 左下
        {
            _DirType = 1;
        }
        else if (_CurPos.x > 64f)   // 右下
        {
            _DirType = 2;
        }

        switch (m_Step1)
        {

            // 初期化
            case 0:
                // The charge grows on every held tick; clearing bit 16 moves on to firing.
                AnmSetChk(32 + _DirType);

                // パワーを充電する
                IncPowTimer();

                // ボタンが離されたら
                if (!PadLev(16))
                {
                    Step1Inc();
                }

                break;

            // 弾を発射する
            case 1:
                // Starts the fire animation and clears Anm3, so sub-step 2 fires only after Anm3
                // is set again.
                AnmSet(48 + _DirType);
                ResetAtb(AtbBit.Anm3);
                Step1Inc();
                break;


            // 発射待機
            case 2:
                if (ChkAtb(AtbBit.Anm3))
                {
                    ResetAtb(AtbBit.Anm3);
                    // One projectile per entry of the current pattern, each given its index; m_Pow
                    // is unchanged here, so the combo reflects the charge reached.
                    for (int _I = 0; _I < m_CurPos.Length; _I++)
                    {
                        Vector2 _CurPos2 = GetCurPos(_I);
                        ShotGenSub(_CurPos2.x, _CurPos2.y, _I);
                    }

                    // Only the timer is zeroed; ResetPow at the end of the animation clears the
                    // level and pattern.
                    m_PowTimer = 0;
                }
                if (AnmSync())
                {
                    ResetPow();
                    GoNormal();
                }
                break;
        }
    }

    /*
     * ジャンプ
     */
    protected override void StepJmpAttack()
    {

        // 向き補正解除
        LookClear();

        // パターン
        switch (m_Step1)
        {

            // 上昇待ち
            case 0:
                AnmSetChk(80);
                if (YCalcJump(m_Acc.y))
                {
                    Step1Inc();
                }
                break;

            // 下降待ち
            case 1:
                AnmSetChk(82);
                YGround();
                SetFlag(Flag.Judge);

                // 攻撃していたら攻撃判定
                if (ChkAtb(AtbBit.Attack))
                {
                    // Hits are tested on every tick of the landing animation in which the Attack
                    // attribute is set.
                    StrikeHit(this);
                    ShotAtkShot(m_AtkRect);
                }

                // 次に進む
                if (AnmSync())
                {
                    ClearLasso();
                    GoNormal();
                }
                break;
        }
    }

    /*
     * カーソル攻撃判定
     */
    protected bool ShotAtkShot(Rect rect,
                               bool AddGage = true)
    {
        bool _Res = false;

        Vector3 _Pos = transform.position;
        // The rect offset is mirrored by facing, then moved to the player's position.
        rect.x = ((DFlagHRev) ? (-rect.x) : (rect.x)) + _Pos.x;
        rect.y = ((DFlagVRev) ? (-rect.y) : (rect.y)) + _Pos.y;

        // Only objects on the EnemyShot stage are visited; the callback skips anything that is not
        // a wgObjEnShotNormal, not initialized, or carrying the Shot attribute.
        wgObjSys.CrawObject(1 << (int)wgObjSys.OBJ_STAGE.EnemyShot, delegate(wgObjBase wgObj, object Data)
        {
            wgObjEnShotNormal _Enemy = wgObj as wgObjEnShotNormal;
            if (_Enemy == null)
            {
                return false;
            }
            if (!_Enemy.isInit)
            {
                return false;
            }
            if (_Enemy.ChkAtb(AtbBit.Shot))
            {
                return false;
            }
            if (_Enemy.ChkDead(rect))
            {
                if (AddGage)
                {
                    // Each enemy shot for which ChkDead reports true adds 1/56, so 56 such hits
                    // add 1 in total.
                    AddGatlingGauge(1f / 56f);
                }
            }
            // _Res turns true for any eligible enemy shot visited, whether or not ChkDead reported
            // a hit.
            _Res = true;
            return false;
        }, rect);

        return _Res;
    }

    /*
     * パワーをリセット
     */
    private void ResetPow()
    {
        m_Taiki = 0;
        m_PowTimer = 0f;
        m_Pow = 0;
        // In gatling mode the charge restarts at 75, the second threshold, so RefreshCursor skips
        // the two lowest patterns.
        if (PlayerInfo().isGatlingMode)
        {
            m_Pow = 3;
            m_PowTimer = 75f;
        }
        m_CurPos = CurPos0;
    }

    /*
     * フレーム増加
     */
    private void IncPowTimer()
    {
        m_PowTimer += 1f;
        if (PlayerInfo().isGatlingMode)
        {
            // Gatling mode adds 3 per tick in total and never lets the timer stay below 75; from
            // 75 it reaches the top level at 450 in 125 ticks, against 450 ticks normally.
            m_PowTimer += 2;
            if (m_PowTimer < 75)
            {
                m_PowTimer = 75;
            }
        }
        RefreshCursor();
    }

    /*
     * 照準をリフレッシュ
     */
    private void RefreshCursor()
    {
        // Thresholds at 25, 75, 150, 250, 350 and 450 pick levels 0 to 6; for example 200 gives
        // level 3 and the four-entry pattern.
        if (m_PowTimer < 25f)
        {
            m_Pow = 0;
            m_CurPos = CurPos0;
        }
        else if (m_PowTimer < 75f)
        {   // 2
            m_Pow = 1;
            m_CurPos = CurPos1;
        }
        else if (m_PowTimer < 150f)
        {   // 3
            m_Pow = 2;
            m_CurPos = CurPos2;
        }
        else if (m_PowTimer < 250f)
        {   // 4
            m_Pow = 3;
            m_CurPos = CurPos3;
        }
        else if (m_PowTimer < 350f)
        {   // 5
            m_Pow = 4;
            m_CurPos = CurPos4;
        }
        else if (m_PowTimer < 450f)
        {   // 6
            m_Pow = 5;
            m_CurPos = CurPos5;
        }
        else
        {   // 7
            // At the top level the achievement is set outside the title demo on every call, and
            // the timer is pinned at 1000.
            if (!GameMain.isTitleDemo)
            {
                SteamUserStats.SetAchievement("WGR_ETC3");
            }
            m_Pow = 6;
            m_CurPos = CurPos6;
            m_PowTimer = 1000f;
        }
    }

    /*
     * カーソルの位置を取得
     */
    public Vector2 GetCurPos(int idx)
    {
        Vector2 _Res;
        // 6.28318548/360 turns degrees into radians; sine scales the radius into x and cosine into
        // y, so (45, 48) gives about (33.9, 33.9).
        _Res.x = Mathf.Sin(6.28318548f * m_CurPos[idx].x / 360f) * m_CurPos[idx].y;
        _Res.y = Mathf.Cos(6.28318548f * m_CurPos[idx].x / 360f) * m_CurPos[idx].y;
        return _Res;
    }
}
