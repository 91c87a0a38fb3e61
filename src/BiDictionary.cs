/*
 * A one-to-one map that looks up in both directions: values by key and keys by value, each
 * through its own dictionary. Remove takes the value. A null value is stored but has no reverse
 * entry.
 */
using System.Collections.Generic;

public class BiDictionary<TKey, TValue>
{
	private readonly Dictionary<TKey, TValue> byKey = new Dictionary<TKey, TValue>();
	private readonly Dictionary<TValue, TKey> byValue = new Dictionary<TValue, TKey>();

	public TValue this[TKey key]
	{
		get { return byKey[key]; }
	}

	public void Add(TKey key, TValue value)
	{
		byKey.Add(key, value);
		if (value != null)
		{
			byValue[value] = key;
		}
	}

	public bool TryGetValue(TKey key, out TValue value)
	{
		return byKey.TryGetValue(key, out value);
	}

	public bool ContainsKey(TKey key)
	{
		return byKey.ContainsKey(key);
	}

	public bool ContainsValue(TValue value)
	{
		return value != null && byValue.ContainsKey(value);
	}

	public bool Remove(TValue value)
	{
		TKey key;
		if (value == null || !byValue.TryGetValue(value, out key))
		{
			return false;
		}
		byValue.Remove(value);
		return byKey.Remove(key);
	}
}
