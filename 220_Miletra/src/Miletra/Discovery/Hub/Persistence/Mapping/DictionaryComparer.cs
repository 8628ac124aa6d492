/*
 * Change-tracking comparer that lets EF Core detect edits to Dictionary<string, string>
 * properties. Snapshots are copies, so changes made to the live dictionary show up against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Miletra.Discovery.Hub.Persistence.Mapping
{
	public class DictionaryComparer : ValueComparer<Dictionary<string, string>>
	{
		public DictionaryComparer() : base((l, r) => AreEqual(l, r), d => ComputeHash(d), d => CreateSnapshot(d))
		{
		}

		private static bool AreEqual(Dictionary<string, string> left, Dictionary<string, string> right)
		{
			if ((object)left == right)
			{
				return true;
			}
			if (left == null || right == null || left.Count != right.Count)
			{
				return false;
			}
			// Sorting by key makes entry order irrelevant, so {a:1,b:2} equals {b:2,a:1}; each
			// pair compares both key and value.
			return left.OrderBy((KeyValuePair<string, string> kvp) => kvp.Key).SequenceEqual(right.OrderBy((KeyValuePair<string, string> kvp) => kvp.Key));
		}

		private static int ComputeHash(Dictionary<string, string> dictionary)
		{
			return dictionary.GetHashCode();
		}

		private static Dictionary<string, string> CreateSnapshot(Dictionary<string, string> dictionary)
		{
			if (dictionary != null)
			{
				return new Dictionary<string, string>(dictionary);
			}
			// A null dictionary snapshots as an empty one.
			return new Dictionary<string, string>();
		}
	}
}
