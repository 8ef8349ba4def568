using System.Collections.Generic;

/// <summary>
/// Dictionary with a list of values per key, in the order they were added; a key goes away with
/// its last value.
/// </summary>
public class MultiDictionary<K, V> : Dictionary<K, List<V>>
{
	public void Add(K Key, V Value)
	{
		List<V> List;
		if (!TryGetValue(Key, out List))
		{
			List = new List<V>();
			base.Add(Key, List);
		}
		List.Add(Value);
	}

	public void Remove(K Key, V Value)
	{
		List<V> List;
		if (TryGetValue(Key, out List) && List.Remove(Value) && List.Count == 0)
		{
			base.Remove(Key);
		}
	}
}
