/*
 * Items stored under a unique string id. TryAdd keeps the first item of an id and returns false
 * for a repeat, or throws KeyAlreadyPresentException when asked to. GetByUID throws
 * KeyNotFoundException for an unknown id.
 */
using System.Collections.Generic;
using Braravex.Exceptions;

namespace Braravex
{
	public class UIDMap<T>
	{
		private readonly Dictionary<string, T> items = new Dictionary<string, T>();

		public bool TryAdd(string uid, T item, bool throwIfPresent)
		{
			if (items.ContainsKey(uid))
			{
				if (throwIfPresent)
				{
					throw new KeyAlreadyPresentException(uid);
				}
				return false;
			}
			items.Add(uid, item);
			return true;
		}

		public T GetByUID(string uid)
		{
			return items[uid];
		}
	}
}
