/// <summary>
/// Integer sound ids as compile-time constants, which the compiler copies into every place that
/// uses them. BGM_ values run from 1 to 21, while SE_ values are mostly five-digit numbers with a
/// few small ones. Some names share a value: BGM_PLAYER_SELECT and BGM_STAGE_SELECT are both 2,
/// BGM_BONUS and BGM_VS 10, BGM_ENDING and BGM_STAFFROLL 16, SE_PL_ROPE_HIT and SE_EN_ROPE 20545,
/// SE_BO_ST1_MOVE and SE_BO_ST2_ROLL 16420, and SE_EN_BURN and SE_BO_ST2_BURN 32806, so editing one
/// name of such a pair separates it from the other.
/// </summary>
internal static class SoundId
{
	public const int BGM_VISUAL_DEMO = 1;
	public const int BGM_PLAYER_SELECT = 2;
	public const int BGM_STAGE_SELECT = 2;
	public const int BGM_STAGE_START = 3;
	public const int BGM_STAGE1 = 4;
	public const int BGM_STAGE2 = 5;
	public const int BGM_STAGE3 = 6;
	public const int BGM_STAGE4 = 7;
	public const int BGM_STAGE5 = 8;
	public const int BGM_BOSS = 9;
	public const int BGM_BOSS5 = 19;
	public const int BGM_BONUS = 10;
	public const int BGM_VS = 10;
	public const int BGM_STAGE6 = 11;
	public const int BGM_LASTBOSS = 12;
	public const int BGM_STAGE_CLEAR = 13;
	public const int BGM_WINNER = 14;
	public const int BGM_GAME_OVER = 15;
	public const int BGM_ENDING = 16;
	public const int BGM_STAFFROLL = 16;
	public const int BGM_STAGE6_INIT = 18;
	public const int BGM_STAGE7 = 20;
	public const int BGM_STAGE8 = 21;
	public const int SE_PL_VOICE_P1 = 16424;
	public const int SE_PL_VOICE_P2 = 16426;
	public const int SE_PL_OUT_P1 = 45097;
	public const int SE_PL_OUT_P2 = 45099;
	public const int SE_PL_SWING = 16404;
	public const int SE_PL_ROPE = 16387;
	public const int SE_PL_ROPE_SHOT = 16448;
	public const int SE_PL_ROPE_HIT = 20545;
	public const int SE_PL_MAXBLASTER_MODE = 28704;
	public const int SE_PL_DYNAMITE_ON = 16415;
	public const int SE_PL_GET_ITEM_SCORE = 28687;
	public const int SE_PL_GET_ITEM_SCORE2 = 28693;
	public const int SE_PL_GET_ITEM_SCORE3 = 28694;
	public const int SE_PL_GET_ITEM_SCORE4 = 28695;
	public const int SE_PL_GET_ITEM_POWER = 28688;
	public const int SE_PL_GET_ITEM_SUKA = 28689;
	public const int SE_PL_GET_ITEM_BOMBER = 47122;
	public const int SE_PL_GET_ITEM_1UP = 49171;
	public const int SE_PL_SHOT_NORMAL = 16386;
	public const int SE_PL_SHOT_SHOTGUN = 16392;
	public const int SE_PL_SHOT_GRENADE = 16398;
	public const int SE_PL_SHOT_MACHINE = 16391;
	public const int SE_PL_SHOT_BALCAN = 16396;
	public const int SE_PL_SHOT_PACHINKO = 16421;
	public const int SE_PL_SHOT_BOMB = 16411;
	public const int SE_EN_BOMB_S = 32774;
	public const int SE_EN_BOMB_B = 39949;
	public const int SE_EN_BURN = 32806;
	public const int SE_EN_OUT = 37897;
	public const int SE_EN_DAMAGE = 36874;
	public const int SE_EN_PUNCH_DAMAGE = 38973;
	public const int SE_EN_SHOT = 16395;
	public const int SE_EN_ROPE = 20545;
	public const int SE_EN_MACHINE_MOVE = 20508;
	public const int SE_EN_MACHINE_MOVE_L = 20516;
	public const int SE_EN_MACHINE_LAND = 20509;
	public const int SE_EN_WARP = 63;
	public const int SE_EN_MISSILE = 60;
	public const int SE_BO_ST1_FOOT = 16443;
	public const int SE_BO_ST1_JINARI = 12333;
	public const int SE_BO_ST1_MOVE = 16420;
	public const int SE_BO_ST1_SHOT = 20486;
	public const int SE_BO_ST2_MOVE = 35;
	public const int SE_BO_ST2_ROLL = 16420;
	public const int SE_BO_ST2_BURN = 32806;
	public const int SE_BO_ST2_SHOT = 16390;
	public const int SE_BO_ST3_STOCK = 32812;
	public const int SE_BO_ST4_FOOT_MOVE = 12324;
	public const int SE_BO_ST4_FOOT_LAND = 16413;
	public const int SE_BO_ST4_OPEN = 32796;
	public const int SE_BO_ST5_ROCKET = 32814;
	public const int SE_BO_ST8_FIRE = 32835;
	public const int SE_BO_ST8_SWING = 32830;
	public const int SE_BO_ST8_OUT = 45122;
	public const int SE_BS_ST1_APPEAR = 28720;
	public const int SE_BS_ST1_BREAK = 32817;
	public const int SE_BS_ST2_ROCK_B_LAND = 28722;
	public const int SE_BS_ST2_ROCK_B_BREAK = 32819;
	public const int SE_BS_ST2_ROCK_S_LAND = 28724;
	public const int SE_BS_ST2_ROCK_S_BREAK = 32821;
	public const int SE_BS_ST2_TARU_LAND = 28726;
	public const int SE_BS_ST2_TARU_BREAK = 32823;
	public const int SE_BS_ST3_BREAK = 32825;
	public const int SE_ET_SELECT = 16388;
	public const int SE_ET_DECIDE = 16389;
	public const int SE_ET_BONUS = 16423;
	public const int SE_ET_WARNING = 16442;
	public const int SE_ET_HIT_CHODAN = 32792;
	public const int SE_ET_HIT_CHODAN2 = 32798;
	public const int SE_ET_HIT_BOMB = 32793;
	public const int SE_ET_HIT_GLASS = 32794;
	public const int SE_ET_CANCEL = 16464;
	public const int SE_BO_ST1_MOVE_S = 16465;
	public const int SE_EN_BOMB_B2 = 36946;
	public const int SE_PL_SHOT_LASER = 16467;
	public const int SE_ET_HIT_LASER = 32852;
	public const int SE_BO_ST1_SHOT_ROLL = 16469;
	public const int SE_BO_ST1_SHOT_ROLL2 = 16470;
	public const int SE_ET_MONEYBAG_APPEAR = 16471;
	public const int SE_ET_MONEYBAG_BOUND = 16472;
	public const int SE_ET_MONEYBAG_OUT = 16473;
	public const int SE_PL_GET_ITEM_MONEY = 16474;
	public const int SE_PL_VOICE_P3 = 16475;
	public const int SE_PL_VOICE_P4 = 16476;
	public const int SE_PL_OUT_P3 = 45149;
	public const int SE_PL_OUT_P4 = 45150;
	public const int SE_PL_ROLLING = 16479;
	public const int SE_PL_CURSOR_SPLIT_00 = 16480;
	public const int SE_PL_CURSOR_SPLIT_01 = 16481;
	public const int SE_PL_CURSOR_SPLIT_02 = 16482;
	public const int SE_PL_CURSOR_SPLIT_03 = 16483;
	public const int SE_PL_CURSOR_SPLIT_04 = 16484;
	public const int SE_PL_CURSOR_SPLIT_05 = 16485;
	public const int SE_PL_ROPE2 = 16486;
	public const int SE_PL_PUNCH_SET = 16487;
	public const int SE_PL_DRONE_CATCH = 16488;
	public const int SE_ET_SSEL_DIAL_ROLL = 16489;
	public const int SE_ET_SSEL_DIAL_ROLL2 = 16490;
	public const int SE_ET_SSEL_DIAL_ROLL3 = 16491;
	public const int SE_ET_SSEL_PANEL_MOVE = 16492;
	public const int SE_ET_SSEL_PANEL_STOP = 16493;
	public const int SE_BO_ST3_SHOT_FALL = 16494;
	public const int SE_EN_BALLOON_BREAK = 16495;
	public const int SE_EN_CHAINCANON_MOVE = 16496;
	public const int SE_EN_CHAINCANON_STOP = 16497;
	public const int SE_EN_FLOOR_MOVE = 16498;
	public const int SE_EN_FLOOR_STOP = 16499;
	public const int SE_BO_ST2_FLAME_FIRE = 16500;
	public const int SE_BO_ST2_FLAME_MOVE = 16501;
	public const int SE_BO_ST2_FLAME_STOP = 16502;
	public const int SE_EN_APPEAR = 16503;
	public const int SE_BO_ST6_THUNDER_INTRO = 16504;
	public const int SE_BO_ST6_THUNDER_FIRE = 16505;
	public const int SE_BO_ST6_LASER_INTRO = 16506;
	public const int SE_BO_ST6_LASER_FIRE = 16507;
	public const int SE_BO_ST6_LASER_HIT = 16508;
	public const int SE_BO_ST6_ARM_MOVE = 16509;
	public const int SE_BO_ST6_ARM_MOVE2 = 16510;
	public const int SE_BO_ST6_ARM_HIT = 16511;
	public const int SE_BO_ST7_APPEAR = 16512;
	public const int SE_BO_ST7_HIT_BARRIER = 16513;
	public const int SE_PL_DRONE_DAMAGE = 16514;
	public const int SE_EN_DRIS_JMPATACK = 16515;
}
