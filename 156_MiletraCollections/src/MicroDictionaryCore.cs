/*
 * Provides the key search and the size limit that both dictionary types share. IndexOf returns the
 * position of the first key equal to the given one, or -1 when none matches, and ValidateCapacity
 * rejects more than MaxCapacity keys, so exactly 50 passes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Miletra.Collections;

/// <summary>
/// Core utilities for micro lookup structures.
/// </summary>
internal static class MicroDictionaryCore
{
    public const int MaxCapacity = 50;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int IndexOf<TKey>(TKey[] keys, TKey key)
        where TKey : struct, Enum
    {
        var comparer = EqualityComparer<TKey>.Default;
        var count = keys.Length;

        // The first four positions are tested with separate bounds-guarded comparisons, and the
        // loop below then starts at index 4. For example, a three-key array holding the key at
        // position 2 returns 2 from the third check and never enters the loop.
        if (count > 0 && comparer.Equals(keys[0], key))
        {
            return 0;
        }
        if (count > 1 && comparer.Equals(keys[1], key))
        {
            return 1;
        }
        if (count > 2 && comparer.Equals(keys[2], key))
        {
            return 2;
        }
        if (count > 3 && comparer.Equals(keys[3], key))
        {
            return 3;
        }

        for (var i = 4; i < count; i++)
        {
            if (comparer.Equals(keys[i], key))
            {
                return i;
            }
        }
        return -1;
    }

    public static void ValidateCapacity(int count)
    {
        if (count > MaxCapacity)
        {
            throw new InvalidOperationException(
                $"MicroDictionary capacity exceeded. Limit: {MaxCapacity}, Actual: {count}. " +
                "Use a standard Dictionary for larger collections.");
        }
    }
}
