/*
 * LINQ-style helpers: emptiness checks, round-robin splitting into a set number of groups,
 * chunking into runs of a fixed size, and bulk adding to any ICollection.
 */
using C2Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EmailSignatures.Common
{
	public static class EnumerableExtensions
	{
		public static bool Empty<T>(this IEnumerable<T> collection)
		{
			return !collection.Any();
		}

		public static bool Empty<T>(this IEnumerable<T> collection, Func<T, bool> predicate)
		{
			return !collection.Any(predicate);
		}

		public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> collection, int parts)
		{
			int counter = 0;
			// The captured counter assigns item i to group i % parts. For example, 7 items in 3
			// parts give {0,3,6}, {1,4} and {2,5}. Fewer items than parts give fewer groups.
			return collection.GroupBy(m => counter++ % parts).Select(g => g);
		}

		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> otherCollection)
		{
			Ensure.ParamNotNull(collection, "collection");
			Ensure.ParamNotNull(otherCollection, "otherCollection");

			// A List<T> takes its own AddRange; any other collection gets one Add call per item.
			var list = collection as List<T>;
			if(list != null)
			{
				list.AddRange(otherCollection);
				return;
			}

			foreach(var item in otherCollection)
				collection.Add(item);
		}

		public static IEnumerable<IEnumerable<T>> Partition<T>(this IEnumerable<T> items, int iPartitionSize)
		{
			// Because this is an iterator, the exception appears only when enumeration starts, not
			// at the call.
			if(iPartitionSize <= 0)
				throw new ArgumentOutOfRangeException("iPartitionSize", "Partition size must be grater than 0");

			List<T> currentPartition = new List<T>(iPartitionSize);
			foreach(T item in items)
			{
				currentPartition.Add(item);
				if(currentPartition.Count == iPartitionSize)
				{
					yield return currentPartition;
					// A new list replaces the yielded one rather than clearing it, so chunks
					// already handed out stay intact. Five items with size 2 give [a,b], [c,d],
					// [e].
					currentPartition = new List<T>(iPartitionSize);
				}
			}
			if(currentPartition.Count > 0)
				yield return currentPartition;
		}
	}
}
