/// <summary>
/// Integer codes for item kinds, assigned explicitly in groups, with gaps between the groups.
/// </summary>
public enum ItemType : int
{
	Nop			= 0,
	Bonus500	= 1,
	Bonus1000	= 2,
	Bonus1500	= 3,
	Bonus5000	= 4,
	CollBag		= 5,
	Money		= 6,
	PowSGun		= 10,
	PowMGun		= 11,
	PowGGun		= 12,
	PowLGun		= 13,
	PowHatena	= 14,
	Bomb		= 15,
	Score500	= 20,
	Score1000	= 21,
	Score1500	= 22,
	Score5000	= 23,
	ConvPow		= 30,
}
