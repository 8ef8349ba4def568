using UnityEngine;

/// <summary>
/// The console's own formats.
/// </summary>
public static class SFC
{
	/// <summary>
	/// A 15-bit palette entry, 5 bits each of red (low), green and blue, as an opaque Color.
	/// </summary>
	public static Color Pal2Color(int Pal)
	{
		return new Color((Pal & 0x1F) / 31f, ((Pal >> 5) & 0x1F) / 31f, ((Pal >> 10) & 0x1F) / 31f, 1f);
	}
}
