/// <summary>
/// Serializable value type holding two integer fields, lev and trg.
/// </summary>
[System.Serializable]
public struct ReplayKey
{
	public	int	lev;
	public	int	trg;
}
