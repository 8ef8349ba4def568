/*
 * Player variant whose attack is a grounded stance with left and right strikes, and whose jump
 * throws a drone that can be caught and ridden upward; strike flashes are disabled. StepShot,
 * StepJump2 and StepLasso switch on m_Step1 and leave through GoNormal or other step changes. A
 * throw with an undamaged drone sets Flag.BulletCatch, and CalcTopPos predicts the apex and passes
 * the time to the drone through StartChatch. Holding input bit 128 while falling then starts
 * StartChatchUp and the ride, during which m_TopPos tracks the player.
 */
using UnityEngine;
using System;
using Steamworks;

/*
 * バレット改
 */
public class wgObjPlayerBullet : wgObjPlayer {
    public wgObjPlDrone m_Drone;        // ドローン
    /// <summary>
    /// During a ride this follows the player's position every tick; CalcTopPos sets it to the
    /// predicted apex of a throw.
    /// </summary>
    [NonSerialized]
    public Vector3 m_TopPos;


    /*
     * 攻撃パターン
     */
    protected override void StepShot () {
        // コンボの保存
        int _Combo = m_Combo;
        // If bomb, rolling, lasso or jump takes over, or the stance falls back to GoNormal, the
        // combo is left at 0; it is restored only when the stance continues.
        m_Combo = 0;

        // ダメージ判定ON
        SetFlag(Flag.Judge);
        FlashStrike();

        // ボム発動
        if (ChkBomb()) {
            return;
        }

        // ローリング発動
        if (ChkRolling()) {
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

        // 機銃ができないときは通常
        if (!PadLev(16) && m_ShotWork.m_MGunCount == 0) {
            GoNormal();
            return;
        }

        // 地面固定
        YGround();

        // コンボの戻し
        m_Combo = _Combo;

        // パターン
        switch (m_Step1) {

        // 初期化
        case 0:
            // Sub-step 0 shows animation 2 when the Strike attribute is set, else 1; holding left
            // or right moves to sub-step 2 or 3.
            AnmSetChk((!ChkAtb(AtbBit.Strike))?(1):(2));
            if (PadLev(1)) {
                Step1Set(2);
            } else if (PadLev(2)) {
                Step1Set(3);
            }

            break;

        // 停止
        case 1:
            break;

        // 左打撃
        case  2:
            // Releasing left returns to sub-step 0, pressing right switches to the right strike,
            // otherwise the player moves horizontally while facing left.
            DFlagHRev = true;
            AnmSetChk(3);
            if (!PadLev(1)) {
                Step1Set(0);
            } else if (PadLev(2)) {
                Step1Set(3);
            } else {
                XCalcMuki(m_Spd.x, true);
            }
            break;

        // 右打撃
        case 3:
            DFlagHRev = false;
            AnmSetChk(3);
            if (!PadLev(2)) {
                Step1Set(0);
            } else if (PadLev(1)) {
                Step1Set(2);
            } else {
                XCalcMuki(m_Spd.x, true);
            }
            break;
        }
    }

    /*
     * ドローンキャッチ
     */
    public override void StepJump2() {
        // 向き補正解除
        LookClear();

        // ダイナマイト補正
        RefreshDynamiteCursor();

        // パターン
        switch (m_Step1) {

        // 右投げチェック
        case 0:

            // Cleared first so a catch is only possible after a throw in which the drone was
            // undamaged.
            ResetFlag(Flag.BulletCatch);

            // 左投げ入力
            if (PadLev(3)) {
                // Any left/right input picks the left-throw branch, sub-steps 4 to 6, and turns
                // toward the pad; otherwise sub-steps 1 to 3 run.
                Step1Set(4);
                Muki2Pad();
                break;
            }

            // 右投げフレーム進行
            Step1Inc();

            break;

        // 右投げ
        case 1:
            AnmSetChk(16);

            // フレーム末待ち
            if (AnmSync()) {
                // Once the throw animation ends, the flag is set and the apex predicted only if
                // the drone is undamaged, so a damaged drone cannot be caught in this jump.
                AnmSetChk(17);  // 静止
                if (!m_Drone.ChkDamage()) {
                    SetFlag(Flag.BulletCatch);
                    CalcTopPos();
                }
                Step1Inc();
            }
            break;

        // ドローン上昇待ち
        case 2:
            if(m_Drone.ChkDamage())
            {
                ResetFlag(Flag.BulletCatch);
            }

            // キャッチチェック
            if (PadLev(128) && ChkFlag(Flag.BulletCatch)) {
                // A catch needs bit 128 held, the flag still set and vertical speed at or below 0;
                // letting go of bit 128 clears the flag, so it cannot be pressed again later in
                // the same jump.
                if (m_Spd.y <= 0f) {
                    m_Drone.StartChatchUp(); 
                    m_Spd.x = 0f;
                    Step1Set(7);
                    break;
                }
            } else {
                ResetFlag(Flag.BulletCatch);
            }
            
            // 物理演算
            if (YCalcJump(m_Acc.y)) {
                // YCalcJump returning true ends the airborne phase and moves on to the landing
                // sub-step.
                Step1Inc();
            }

            break;

        // ジャンプ待機
        case 3:
            // ボム発動
            if (ChkBomb()) {
                break;
            }
            YGround();
            AnmSetChk(18);
            if (AnmSync()) {
                GoNormal();
            }
            break;

        // 左投げ
        case 4:
            AnmSetChk(20);

            // フレーム末待ち
            if (AnmSync()) {
                AnmSetChk(21);  // 静止
                if (!m_Drone.ChkDamage()) {
                    SetFlag(Flag.BulletCatch);
                    CalcTopPos();
                }

                Step1Inc();
            }
            break;

        // 左ドローン上昇待ち
        case 5:
            if (m_Drone.ChkDamage()) {
                ResetFlag(Flag.BulletCatch);
            }

            // キャッチチェック
            if (PadLev(128) && ChkFlag(Flag.BulletCatch)) {
                if (m_Spd.y <= 0f) {
                    m_Drone.StartChatchUp();
                    m_Spd.x = 0f;
                    Step1Set(7);
                    break;
                }
            } else {
                ResetFlag(Flag.BulletCatch);
            }
            // Unlike the right throw, the left throw keeps horizontal movement during the rise.
            XCalcMuki(m_Spd.x, true); 

            // 物理演算
            if (YCalcJump(m_Acc.y)) {
                Step1Inc();
            }

            break;

        // ジャンプ待機
        case 6:
            SetFlag(Flag.Judge);

            // ボム発動
            if (ChkBomb()) {
                break;
            }
            YGround();
            AnmSetChk(22);
            if (AnmSync()) {
                GoNormal();
            }
            break;


        // キャッチ飛翔
        case 7:
            // Ride animation follows horizontal speed: below −1 picks 79, above 1 picks 80,
            // otherwise 78.
            m_DFlagHRev = false;

            // アニメ
            if (m_Spd.x < -1f) {
                AnmSetChk(79);
            }
            else if (m_Spd.x > 1f) {
                AnmSetChk(80);
            }
            else {
                AnmSetChk(78);
            }

            // アチーブメント「重心移動」
            if (transform.position.y > 80f) {
                // Above y = 80 the achievement is set outside the title demo, and the continue
                // test below then fails, so the ride also ends in this tick.
                if (!GameMain.isTitleDemo) {
                    SteamUserStats.SetAchievement("WGR_ETC2");
                }
            }

            // 継続
            if((transform.position.y <= 80f) && PadLev(128) && !m_Drone.ChkDamage()) {
                // ADキー操作による移動
                if (PadLev(3)) {
                    // A held direction adds ±0.2 per tick, clamped to ±2, e.g. from 1.9 right
                    // gives 2.0 rather than 2.1.
                    if (PadLev(1)) {
                        m_Spd.x -= 0.2f;    // 左入力
                        if (m_Spd.x < -2f) {
                            m_Spd.x = -2f;
                        }
                    }
                    if (PadLev(2)) {
                        m_Spd.x += 0.2f;    // 右入力
                        if (m_Spd.x > 2f) {
                            m_Spd.x = 2f;
                        }
                    }
                }
                else {
                    // With no direction the speed decays by 0.8 each tick: 1.0, 0.8, 0.64.
                    m_Spd.x *= 0.8f;
                }
                transform.AddPosX(m_Spd.x);
                ClipBorderX();

                m_Spd.y += 0.02f; // 重力
                transform.AddPosY(m_Spd.y);
                m_TopPos.x = transform.position.x;
                m_TopPos.y = transform.position.y;
                break;
            }

            // キャッチ終了

            ResetFlag(Flag.BulletCatch);
            // The ride ends on height, released bit 128 or drone damage; the catch flag is cleared
            // and sub-step 8 handles the fall.
            Step1Inc();

            break;

            // 終了待機
        case 8:
            AnmSetChk(81);

            // 移動
            if (PadLev(1)) {
                // During the fall each held direction moves a fixed 1.5 per tick; landing hands
                // over to sub-step 3.
                transform.AddPosX(-1.5f);
            }
            if (PadLev(2)) {
                transform.AddPosX(1.5f);
            }

            ClipBorderX();

            // 次の挙動
            if (YCalcJump(m_Acc.y)) {
                Step1Set(3);
            }

            break;
        }
    }


    /*
     * ラッソ投げ
     */
    protected override void StepLasso() {
        YGround();
        SetFlag(Flag.Judge);
        FlashStrike();

        // ボム発動
        if (ChkBomb()) {
            return;
        }

        // Runs every tick before the switch, so facing tracks the cursor, reversed, through all
        // sub-steps.
        Muki2CurRev();  // カーソル移動は逆

        switch (m_Step1) {

        case 0:
            AnmSetChk(24);
            // Sent once, since sub-step 0 advances immediately.
            m_Drone.StartLasso();   // ドローン発射通知を送る
            Step1Inc();
            break;

            // 動作終了待
        case 1:
            // If the drone no longer reports a lasso, the throw is abandoned.
            if (!m_Drone.ChkLasso()) {
                GoNormal();
                break;
            }

            // Advances when the animation ends or m_LassoCount is already 0.
            if (AnmSync() || m_LassoCount == 0) {
                Step1Inc();
            }
            break;

            // 移動待ち
        case 2:
            if (!m_Drone.ChkLasso()) {
                GoNormal();
                break;
            }

            SetFlag(Flag.MoveCursor);
            AnmSetChk(25);
            m_WindowFace = BarPlayer.WindowType.FaceStare;
            // Once m_LassoCount reaches 0 the drone is told to advance and the player enters the
            // ending.
            if (m_LassoCount == 0) {
                m_Drone.IncLasso(); // ドローン待機をドローン移動に
                Step1Inc();
            }
            break;

            // 終了待ち
        case 3:
            // Re-armed to 16 on every tick of the ending; this sub-step no longer checks the
            // drone.
            SetMutekiTimer(16);
            AnmSetChk(26);
            if (ChkAtb(AtbBit.Anm3)) {
                ResetAtb(AtbBit.Anm3);
            }
            if (AnmSync()) {
                ClearLasso();
                Muki2Cur();
                GoNormal();
            }
            break;
        }
    }


    /*
     * 打撃フラッシュ要素なし
     */
    protected override void FlashStrike() {
    }

    /*
     * 打撃フラッシュ発動なし
     */
    protected override bool ChkStrike() {
        // Because this returns false, the strike-flash branch in StepShot never fires for this
        // class.
        return false;
    }

    /*
     * 頂点位置を計算してドローンに通知
     */
    private void CalcTopPos() {
        // Ticks until vertical speed reaches 0 under constant acceleration; a positive ratio means
        // speed and acceleration share a sign, so no apex is predicted and the drone gets no
        // StartChatch.
        float _Time = m_Spd.y / m_Acc.y;
        if (_Time > 0f) {
            return;
        }
        _Time = -_Time;
        // Example: speed (1.5, 4) and acceleration −0.25 give t = 16; x moves 24 (negated when
        // m_MFlagHRev), clamped on screen with margin 8, and y rises 4·16 − 0.5·0.25·256 = 32.
        m_TopPos.x = ClipScreenX(transform.position.x + m_Spd.x * _Time * ((m_MFlagHRev) ? (-1f) : (1f)), 8f);
        m_TopPos.y = transform.position.y + m_Spd.y * _Time + 0.5f * m_Acc.y * _Time * _Time;
        m_Drone.StartChatch(_Time);
    }
}
