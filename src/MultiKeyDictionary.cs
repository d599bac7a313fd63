/*
 * Two-level dictionary: the first key selects an inner dictionary, which is keyed by the second.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	/// <summary>
	/// Reading an absent first key creates and stores an empty inner dictionary. The getter
	/// therefore returns an inner dictionary rather than throwing, but reading can grow the outer
	/// dictionary.
	/// </summary>
	public new Dictionary<T2, T3> this[T1 key] {
		get {
			if (!ContainsKey(key))
				Add(key, new Dictionary<T2, T3>());

			Dictionary<T2,T3> result;
			TryGetValue(key, out result);

			return result;
		}
	}

	/// <summary>
	/// Checks both levels without creating an entry.
	/// </summary>
	public bool ContainsKey (T1 key1, T2 key2)
	{
		Dictionary<T2, T3> inner = null;
		TryGetValue(key1, out inner);
		if (inner == null)
			return false;

		return inner.ContainsKey(key2);
	}
}
