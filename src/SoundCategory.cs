/// <summary>
/// Integer sound categories, one per member, with the values 0, 1 and 2.
/// </summary>
public enum SoundCategory : int
{
	BGM		= 0,
	SE		= 1,
	Voice	= 2,
}
