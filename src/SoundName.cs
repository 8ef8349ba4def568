//====================================================================================
internal static class SoundName {
    /// <summary>
    /// サウンドファイル名の定義
    /// </summary>

    // --- sound files ---

    public const string BGM_VISUAL_DEMO        = "BGM_VISUAL_DEMO";    // 0  "Visual Demo", "ビジュアルデモ"
    /// <summary>
    /// Each value is spelled exactly like its constant name, so a lookup by string and a lookup
    /// through the constant give the same key. Keep that match when adding entries, because a typo
    /// in the value silently requests a sound with a different name.
    /// </summary>
    public const string BGM_PLAYER_SELECT      = "BGM_PLAYER_SELECT";  // 1  "Player Select", "プレイヤーセレクト"
    public const string BGM_STAGE_SELECT       = "BGM_STAGE_SELECT";   // 2  "Stage Select", "ステージセレクト"
    public const string BGM_STAGE_START        = "BGM_STAGE_START";    // 3  "Stage Start", "ステージスタート"
    /// <summary>
    /// These are C# const fields, so their string values are copied into every caller at compile
    /// time. Renaming a value only reaches code that is recompiled, and another assembly built
    /// against the old value keeps requesting the old name.
    /// </summary>
    public const string BGM_STAGE1             = "BGM_STAGE1";         // 4  "Stage1", "ステージ1"
    public const string BGM_STAGE2             = "BGM_STAGE2";         // 5  "Stage2", "ステージ2"
    public const string BGM_STAGE3             = "BGM_STAGE3";         // 6  "Stage3", "ステージ3"
    public const string BGM_STAGE4             = "BGM_STAGE4";         // 7  "Stage4", "ステージ4"
    public const string BGM_STAGE5             = "BGM_STAGE5";         // 8  "Stage5", "ステージ5"
    /// <summary>
    /// The trailing numbers count music entries from 0 in declaration order. Nothing in this class
    /// reads or checks them, so they stay correct only if a maintainer renumbers them by hand after
    /// an insert.
    /// </summary>
    public const string BGM_BOSS               = "BGM_BOSS";           // 9  "Boss", "ボス"
    public const string BGM_BOSS5              = "BGM_BOSS5";          // 10 "Boss5", "ボス5"
    public const string BGM_BONUS              = "BGM_BONUS";          // 11 "Bonus", "ぼーなす"
    public const string BGM_VS                 = "BGM_VS";             // 12 "VS", "ＶＳ"
    /// <summary>
    /// The stage numbers do not follow declaration order here: stage 6 sits after the boss, bonus
    /// and versus entries. Do not infer an entry's position from the digit in its name.
    /// </summary>
    public const string BGM_STAGE6             = "BGM_STAGE6";         // 13 "Stage6", "ステージ6"
    public const string BGM_LASTBOSS           = "BGM_LASTBOSS";       // 14 "Last Boss", "らすとぼss"
    public const string BGM_STAGE_CLEAR        = "BGM_STAGE_CLEAR";    // 15 "Stage Clear", "ステージクリア"
    public const string BGM_WINNER             = "BGM_WINNER";         // 16 "Winner", "勝利条件"
    public const string BGM_GAME_OVER          = "BGM_GAME_OVER";      // 17 "Game Over", "ゲームオーバー"
    public const string BGM_ENDING             = "BGM_ENDING";         // 18 "Ending", "エンディングデモ"
    public const string BGM_STAFFROLL          = "BGM_STAFFROLL";      // 19 "Staffroll", "スタッフロール"
    /// <summary>
    /// This is a separate name from BGM_STAGE6, so playing one never stops or replaces the other
    /// just because they share a stage number.
    /// </summary>
    public const string BGM_STAGE6_INIT        = "BGM_STAGE6_INIT";    // 20 "Stage6(Init)", "ステージ6(機械群)"
    public const string BGM_STAGE7             = "BGM_STAGE7";         // 21 "Stage7", "ステージ7"
    public const string BGM_STAGE8             = "BGM_STAGE8";         // 22 "Stage8", "ステージ8"

    /// <summary>
    /// Effect numbering restarts at 0, separate from the music count above. The same number on a
    /// music line and an effect line therefore names two unrelated entries.
    /// </summary>
    public const string SE_PL_VOICE_P1         = "SE_PL_VOICE_P1";         // 0  "P1 ***", "プレイヤー1掛け声"
    public const string SE_PL_VOICE_P2         = "SE_PL_VOICE_P2";         // 1  "P2 ***", "プレイヤー2掛け声"
    public const string SE_PL_OUT_P1           = "SE_PL_OUT_P1";           // 2  "P1 Lose", "プレイヤー1死亡"
    public const string SE_PL_OUT_P2           = "SE_PL_OUT_P2";           // 3  "P2 Lose", "プレイヤー2死亡"
    public const string SE_PL_SWING            = "SE_PL_SWING";            // 4  "Swing", "振り回す音"
    public const string SE_PL_ROPE             = "SE_PL_ROPE";             // 5  "Rope", "回転振り回す音"
    public const string SE_PL_ROPE_SHOT        = "SE_PL_ROPE_SHOT";        // 6  "Rope Shot", "ロープ発射音"
    public const string SE_PL_ROPE_HIT         = "SE_PL_ROPE_HIT";         // 7  "Rope Hit", "ロープ当たる音"
    public const string SE_PL_MAXBLASTER_MODE  = "SE_PL_MAXBLASTER_MODE";  // 8  "MaxBlaster Mod", "最強モード移動音"
    public const string SE_PL_DYNAMITE_ON      = "SE_PL_DYNAMITE_ON";      // 9  "Dynamite On", "裂傷かけ音"
    public const string SE_PL_GET_ITEM_SCORE   = "SE_PL_GET_ITEM_SCORE";   // 10 "Get Item Score", "スコア獲得音"
    public const string SE_PL_GET_ITEM_SCORE2  = "SE_PL_GET_ITEM_SCORE2";  // 11 "Get Item Score2", "スコア獲得音2"
    public const string SE_PL_GET_ITEM_SCORE3  = "SE_PL_GET_ITEM_SCORE3";  // 12 "Get Item Score3", "スコア獲得音3"
    public const string SE_PL_GET_ITEM_SCORE4  = "SE_PL_GET_ITEM_SCORE4";  // 13 "Get Item Score4", "スコア獲得音4"
    public const string SE_PL_GET_ITEM_POWER   = "SE_PL_GET_ITEM_POWER";   // 14 "Get Item Power", "パワー獲得音"
    public const string SE_PL_GET_ITEM_SUKA    = "SE_PL_GET_ITEM_SUKA";    // 15 "Get Item Suka", "すかった"
    public const string SE_PL_GET_ITEM_BOMBER  = "SE_PL_GET_ITEM_BOMBER";  // 16 "Get Item Bomber", "ボンバー獲得音"
    public const string SE_PL_GET_ITEM_1UP     = "SE_PL_GET_ITEM_1UP";     // 17 "Get Item 1up", "ワンナップ音"
    public const string SE_PL_SHOT_NORMAL      = "SE_PL_SHOT_NORMAL";      // 18 "Shot Normal", "殴る発射"
    public const string SE_PL_SHOT_SHOTGUN     = "SE_PL_SHOT_SHOTGUN";     // 19 "Shot Shotgun", "ショットガン発射"
    public const string SE_PL_SHOT_GRENADE     = "SE_PL_SHOT_GRENADE";     // 20 "Shot Grenade", "げれーど発射"
    public const string SE_PL_SHOT_MACHINE     = "SE_PL_SHOT_MACHINE";     // 21 "Shot Machine", "きんつば発射"
    public const string SE_PL_SHOT_BALCAN      = "SE_PL_SHOT_BALCAN";      // 22 "Shot Balcan", "バルカン発射"
    public const string SE_PL_SHOT_PACHINKO    = "SE_PL_SHOT_PACHINKO";    // 23 "Shot Pachinko", "パチンコ発射"
    public const string SE_PL_SHOT_BOMB        = "SE_PL_SHOT_BOMB";        // 24 "Shot Bomb", "ハンドボム設置"
    /// <summary>
    /// Effect prefixes group entries by source: PL player, EN enemy, BO boss, BS boss stage, ET
    /// other. That grouping is only a naming rule, and the class does not enforce it.
    /// </summary>
    public const string SE_EN_BOMB_S           = "SE_EN_BOMB_S";           // 25 "Bomb S", "爆発"
    public const string SE_EN_BOMB_B           = "SE_EN_BOMB_B";           // 26 "Bomb B", "大爆発"
    public const string SE_EN_BURN             = "SE_EN_BURN";             // 27 "Burn", "燃ゆ"
    public const string SE_EN_OUT              = "SE_EN_OUT";              // 28 "Out", "断末魔"
    public const string SE_EN_DAMAGE           = "SE_EN_DAMAGE";           // 29 "Damage", "ブレーカー"
    public const string SE_EN_PUNCH_DAMAGE     = "SE_EN_PUNCH_DAMAGE";     // 30 "Punch Damage", "弱ブレーカー"
    public const string SE_EN_SHOT             = "SE_EN_SHOT";             // 31 "EnemyShot", "エネミーショット"
    public const string SE_EN_ROPE             = "SE_EN_ROPE";             // 32 "Rope", "ロープ回転"
    public const string SE_EN_MACHINE_MOVE     = "SE_EN_MACHINE_MOVE";     // 33 "Machine Move", "画面外小型機械回転進軍(800)"
    public const string SE_EN_MACHINE_MOVE_L   = "SE_EN_MACHINE_MOVE_L";   // 34 "(Large)Machine Move", "画面外大型機械回転進軍"
    public const string SE_EN_MACHINE_LAND     = "SE_EN_MACHINE_LAND";     // 35 "Machine Land", "ロボット機械着地"
    public const string SE_EN_WARP             = "SE_EN_WARP";             // 36 "Warp", "ワープ音"
    public const string SE_EN_MISSILE          = "SE_EN_MISSILE";          // 37 "Missile", "ショットガンミサイル"
    public const string SE_BO_ST1_FOOT         = "SE_BO_ST1_FOOT";         // 38 "Boss ST1 Foot", "足音"
    public const string SE_BO_ST1_JINARI       = "SE_BO_ST1_JINARI";       // 39 "Boss ST1 Jinari", "ジンオウガ揺れ音"
    public const string SE_BO_ST1_MOVE         = "SE_BO_ST1_MOVE";         // 40 "Boss ST1 Move", "ジンオウ進軍音"
    public const string SE_BO_ST1_SHOT         = "SE_BO_ST1_SHOT";         // 41 "Boss ST1 Shot", "ジンオウ発射破裂音"
    public const string SE_BO_ST2_MOVE         = "SE_BO_ST2_MOVE";         // 42 "Boss ST2 Move", "ボス２位置移動音"
    public const string SE_BO_ST2_ROLL         = "SE_BO_ST2_ROLL";         // 43 "Boss ST2 Roll", "フォエバー位置移動音"
    public const string SE_BO_ST2_BURN         = "SE_BO_ST2_BURN";         // 44 "Boss ST2 Burn", "爆発引火"
    public const string SE_BO_ST2_SHOT         = "SE_BO_ST2_SHOT";         // 45 "Boss ST2 Shot", "フォエバー発射"
    public const string SE_BO_ST3_STOCK        = "SE_BO_ST3_STOCK";        // 46 "Boss ST3 Stock", "魔法陣溜め"
    public const string SE_BO_ST4_FOOT_MOVE    = "SE_BO_ST4_FOOT_MOVE";    // 47 "Boss ST4 Foot Move", "ツンドラ足移動"
    public const string SE_BO_ST4_FOOT_LAND    = "SE_BO_ST4_FOOT_LAND";    // 48 "Boss ST4 Foot Land", "ツンドラ玉着地"
    public const string SE_BO_ST4_OPEN         = "SE_BO_ST4_OPEN";         // 49 "Boss ST4 Open", "展開音"
    public const string SE_BO_ST5_ROCKET       = "SE_BO_ST5_ROCKET";       // 50 "Boss ST5 Rocket", "ロケット"
    public const string SE_BO_ST8_FIRE         = "SE_BO_ST8_FIRE";         // 51 "Boss ST8 Fire", "ステージ８炎効果音"
    public const string SE_BO_ST8_SWING        = "SE_BO_ST8_SWING";        // 52 "Boss ST8 Swing", "ステージ８攻撃予兆角"
    public const string SE_BO_ST8_OUT          = "SE_BO_ST8_OUT";          // 53 "Boss ST8 Out", "ステージ８円消え音"
    public const string SE_BS_ST1_APPEAR       = "SE_BS_ST1_APPEAR";       // 54 "Boss Stage1 Appear", "着地音"
    public const string SE_BS_ST1_BREAK        = "SE_BS_ST1_BREAK";        // 55 "Boss Stage1 Break", "罅入る音"
    public const string SE_BS_ST2_ROCK_B_LAND  = "SE_BS_ST2_ROCK_B_LAND";  // 56 "Boss Stage2 Rock_Big Land", "大きい岩着地音"
    public const string SE_BS_ST2_ROCK_B_BREAK = "SE_BS_ST2_ROCK_B_BREAK"; // 57 "Boss Stage2 Rock_Big Break", "大きい岩破壊音"
    public const string SE_BS_ST2_ROCK_S_LAND  = "SE_BS_ST2_ROCK_S_LAND";  // 58 "Boss Stage2 Rock_Small Land", "小さい岩着地音"
    public const string SE_BS_ST2_ROCK_S_BREAK = "SE_BS_ST2_ROCK_S_BREAK"; // 59 "Boss Stage2 Rock_Small Break", "小さい岩破壊音"
    public const string SE_BS_ST2_TARU_LAND    = "SE_BS_ST2_TARU_LAND";    // 60 "Boss Stage2 Taru Land", "樽着地音"
    public const string SE_BS_ST2_TARU_BREAK   = "SE_BS_ST2_TARU_BREAK";   // 61 "Boss Stage2 Taru Break", "樽破壊音"
    public const string SE_BS_ST3_BREAK        = "SE_BS_ST3_BREAK";        // 62 "Boss Stage3 Break", "炎破壊音"
    /// <summary>
    /// The menu select, decide and cancel entries are at 63, 64 and 71, not together. Any code that
    /// walks effects by number must not assume the menu sounds are contiguous.
    /// </summary>
    public const string SE_ET_SELECT           = "SE_ET_SELECT";           // 63 "E Select", "メニュー選択"
    public const string SE_ET_DECIDE           = "SE_ET_DECIDE";           // 64 "E Decide", "メニュー決定"
    public const string SE_ET_BONUS            = "SE_ET_BONUS";            // 65 "E Bonus", "得点板落盤音"
    public const string SE_ET_WARNING          = "SE_ET_WARNING";          // 66 "E Warning", "警戒アラーム音"
    public const string SE_ET_HIT_CHODAN       = "SE_ET_HIT_CHODAN";       // 67 "E Hit Chodan", "弾防音"
    public const string SE_ET_HIT_CHODAN2      = "SE_ET_HIT_CHODAN2";      // 68 "E Hit Chodan2", "弾防音2"
    public const string SE_ET_HIT_BOMB         = "SE_ET_HIT_BOMB";         // 69 "E Hit Bomb", "弾爆破音"
    public const string SE_ET_HIT_GLASS        = "SE_ET_HIT_GLASS";        // 70 "E Hit Glass", "弾硝子破損音"
    public const string SE_ET_CANCEL           = "SE_ET_CANCEL";           // 71 "E Cancel", "メニューキャンセル音"

    /// <summary>
    /// From here on, entries are appended after 71 instead of being placed beside related ones. For
    /// example, SE_EN_BOMB_B2 is 73 while SE_EN_BOMB_B is 26. Add new effects at the end so
    /// existing numbers stay as they are.
    /// </summary>
    public const string SE_BO_ST1_MOVE_S       = "SE_BO_ST1_MOVE_S";       // 72 "Boss ST1 Move S", "ステージ１ボス進行音"
    public const string SE_EN_BOMB_B2          = "SE_EN_BOMB_B2";          // 73 "Boss B2", "でかい爆発"
    public const string SE_PL_SHOT_LASER       = "SE_PL_SHOT_LASER";       // 74 "Shot Laser", "レーザー音"
    public const string SE_ET_HIT_LASER        = "SE_ET_HIT_LASER";        // 75 "Hit Laser", "レーザー遮防音"
    public const string SE_BO_ST1_SHOT_ROLL    = "SE_BO_ST1_SHOT_ROLL";    // 76 "Boss ST1 Shot Roll", "転がり爆弾発射音"
    public const string SE_BO_ST1_SHOT_ROLL2   = "SE_BO_ST1_SHOT_ROLL2";   // 77 "Boss ST1 Roll Fire2", "転がり爆弾炎破裂断末魔"
    public const string SE_ET_MONEYBAG_APPEAR  = "SE_ET_MONEYBAG_APPEAR";  // 78 "Moneybag Appear", "出現"
    public const string SE_ET_MONEYBAG_BOUND   = "SE_ET_MONEYBAG_BOUND";   // 79 "Moneybag Bound", "バウンド"
    public const string SE_ET_MONEYBAG_OUT     = "SE_ET_MONEYBAG_OUT";     // 80 "Moneybag Out", "消滅音"
    public const string SE_PL_GET_ITEM_MONEY   = "SE_PL_GET_ITEM_MONEY";   // 81 "Get Item Money", "小銭獲得音"

    /// <summary>
    /// Voice and lose entries for players 3 and 4 are numbered 82 to 85, far from players 1 and 2
    /// at 0 to 3. A player-index formula such as base plus index only holds within each pair.
    /// </summary>
    public const string SE_PL_VOICE_P3         = "SE_PL_VOICE_P3";         // 82 "P3 ***", "プレイヤー3掛け声"
    public const string SE_PL_VOICE_P4         = "SE_PL_VOICE_P4";         // 83 "P4 ***", "プレイヤー4掛け声"
    public const string SE_PL_OUT_P3           = "SE_PL_OUT_P3";           // 84 "P3 Lose", "プレイヤー3死亡"
    public const string SE_PL_OUT_P4           = "SE_PL_OUT_P4";           // 85 "P4 Lose", "プレイヤー4死亡"

    /// <summary>
    /// Several comments from this point on have no comma between the two labels. These are plain
    /// comments and have no effect on the constants.
    /// </summary>
    public const string SE_PL_ROLLING          = "SE_PL_ROLLING";          // 86 "Player Rolling" "プレイヤー回転音"
    /// <summary>
    /// The six cursor split entries have distinct names from _00 to _05, so callers can choose one
    /// by suffix. Indices outside 00 to 05 have no constant.
    /// </summary>
    public const string SE_PL_CURSOR_SPLIT_00  = "SE_PL_CURSOR_SPLIT_00";  // 87 "Cursor Split 00" "カーソル分裂"
    public const string SE_PL_CURSOR_SPLIT_01  = "SE_PL_CURSOR_SPLIT_01";  // 88 "Cursor Split 01" "カーソル分裂"
    public const string SE_PL_CURSOR_SPLIT_02  = "SE_PL_CURSOR_SPLIT_02";  // 89 "Cursor Split 02" "カーソル分裂"
    public const string SE_PL_CURSOR_SPLIT_03  = "SE_PL_CURSOR_SPLIT_03";  // 90 "Cursor Split 03" "カーソル分裂"
    public const string SE_PL_CURSOR_SPLIT_04  = "SE_PL_CURSOR_SPLIT_04";  // 91 "Cursor Split 04" "カーソル分裂"
    public const string SE_PL_CURSOR_SPLIT_05  = "SE_PL_CURSOR_SPLIT_05";  // 92 "Cursor Split 05" "カーソル分裂"
    public const string SE_PL_ROPE2            = "SE_PL_ROPE2";            // 93 "Player Rope" "ロープ回転攻撃" 
    public const string SE_PL_PUNCH_SET        = "SE_PL_PUNCH_SET";        // 94 "Player Punch Set" "魔パンチ音"
    public const string SE_PL_DRONE_CATCH      = "SE_PL_DRONE_CATCH";      // 95 "Player Drone Catch" "ドローン捕まれ音"
    public const string SE_ET_SSEL_DIAL_ROLL   = "SE_ET_SSEL_DIAL_ROLL";   // 96 "E STAGE SELECT DIAL ROLL" "ダイアル回転音"
    public const string SE_ET_SSEL_DIAL_ROLL2  = "SE_ET_SSEL_DIAL_ROLL2";  // 97 "E STAGE SELECT DIAL ROLL2" "ダイアル回転音2"
    public const string SE_ET_SSEL_DIAL_ROLL3  = "SE_ET_SSEL_DIAL_ROLL3";  // 98 "E STAGE SELECT DIAL ROLL3" "ダイアル回転音3"
    public const string SE_ET_SSEL_PANEL_MOVE  = "SE_ET_SSEL_PANEL_MOVE";  // 99 "E STAGE SELECT PANEL MOVE" "パネル移動音"
    public const string SE_ET_SSEL_PANEL_STOP  = "SE_ET_SSEL_PANEL_STOP";  // 100 "E STAGE SELECT PANEL STOP" "パネル停止音"

    /// <summary>
    /// A later block adds boss, enemy and other effects in mixed order. Nothing here requires the
    /// numbers to follow stage or category.
    /// </summary>
    public const string SE_BO_ST3_SHOT_FALL    = "SE_BO_ST3_SHOT_FALL";    // 101 "Boss ST3 Shot Fall" "惑星落下音"
    public const string SE_EN_BALLOON_BREAK    = "SE_EN_BALLOON_BREAK";    // 102 "Enemy Balloon Break" "風船破裂音"
    public const string SE_EN_CHAINCANON_MOVE  = "SE_EN_CHAINCANON_MOVE";  // 103 "Enemy Chain Canon Move" "チェーンキャノン稼動音"
    public const string SE_EN_CHAINCANON_STOP  = "SE_EN_CHAINCANON_STOP";  // 104 "Enemy Chain Canon Stop" "チェーンキャノン停止音"
    public const string SE_EN_FLOOR_MOVE       = "SE_EN_FLOOR_MOVE";       // 105 "Enemy Floor Move" "回転床移動音"
    public const string SE_EN_FLOOR_STOP       = "SE_EN_FLOOR_STOP";       // 106 "Enemy Floor Stop" "回転床停止音"
    public const string SE_BO_ST2_FLAME_FIRE   = "SE_BO_ST2_FLAME_FIRE";   // 107 "Boss ST2 Flame Fire" "火柱発火音"
    public const string SE_BO_ST2_FLAME_MOVE   = "SE_BO_ST2_FLAME_MOVE";   // 108 "Boss ST2 Flame Move" "火柱滑走音"
    public const string SE_BO_ST2_FLAME_STOP   = "SE_BO_ST2_FLAME_STOP";   // 109 "Boss ST2 Flame Stop" "火柱停止音"
    public const string SE_EN_APPEAR           = "SE_EN_APPEAR";           // 110 "Enemy Appear" "転移音"
    /// <summary>
    /// The alignment of the value and comment columns shifts here. It is only cosmetic, and the
    /// numbering still continues from 110.
    /// </summary>
    public const string SE_BO_ST6_THUNDER_INTRO = "SE_BO_ST6_THUNDER_INTRO";   // 111 "Boss ST6 Thunder Intro" "雷予兆"
    public const string SE_BO_ST6_THUNDER_FIRE  = "SE_BO_ST6_THUNDER_FIRE";    // 112 "Boss ST6 Thunder Fire" "雷発射"
    public const string SE_BO_ST6_LASER_INTRO   = "SE_BO_ST6_LASER_INTRO";     // 113 "Boss ST6 Laser Intro" "レーザー予兆"
    public const string SE_BO_ST6_LASER_FIRE    = "SE_BO_ST6_LASER_FIRE";      // 114 "Boss ST6 Laser Fire" "レーザー発射"
    public const string SE_BO_ST6_LASER_HIT     = "SE_BO_ST6_LASER_HIT";       // 115 "Boss ST6 Laser Hit" "レーザー止まり有効音"
    public const string SE_BO_ST6_ARM_MOVE      = "SE_BO_ST6_ARM_MOVE";        // 116 "Boss ST6 Arm Move" "腕判定移動"
    public const string SE_BO_ST6_ARM_MOVE2     = "SE_BO_ST6_ARM_MOVE2";       // 117 "Boss ST6 Arm Move2" "腕回転移動"
    public const string SE_BO_ST6_ARM_HIT       = "SE_BO_ST6_ARM_HIT";         // 118 "Boss ST6 Arm Hit" "腕攻撃音"
    public const string SE_BO_ST7_APPEAR        = "SE_BO_ST7_APPEAR";          // 119 "Boss ST7 Appear" "器現出音"
    public const string SE_BO_ST7_HIT_BARRIER   = "SE_BO_ST7_HIT_BARRIER";     // 120 "Boss ST7 Hit Barrier" "器バリア音"
    public const string SE_PL_DRONE_DAMAGE      = "SE_PL_DRONE_DAMAGE";        // 121 "Player Drone Damage" "ドローンダメージ音"
    /// <summary>
    /// This is the last effect entry, 122, which makes 123 effects and 23 music entries. Continue
    /// from 123 when appending.
    /// </summary>
    public const string SE_EN_DRIS_JMPATACK     = "SE_EN_DRIS_JMPATACK";       // 122 "Enemy Dris Jump Attack" "ジャンプ攻撃"

}
//====================================================================================
public enum SoundStartLimitRule {
    /// <summary>
    /// This is the first member, so it has value 0 and is what default(SoundStartLimitRule)
    /// returns. An uninitialised field or an unset Unity serialized field will therefore use this
    /// rule. Going by the summary, this is the rule where a new request wins over one already
    /// playing once the limit is reached.
    /// </summary>
    LastCome,
    /// <summary>
    /// Unity stores serialized enum fields as their integer value. Reordering these members or
    /// inserting one before this member would silently change the rule that already-saved assets
    /// use. Add new rules after this member.
    /// </summary>
    FirstCome,
}
