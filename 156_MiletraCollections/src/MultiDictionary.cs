/*
 * Builds a read-only multimap over enum keys by grouping the input pairs once, at construction. It
 * keeps the distinct keys in order of first appearance, lays out each key's values next to each
 * other, and records a (start, count) range for each key. Every lookup finds the key's position
 * with MicroDictionaryCore.IndexOf and then reads that range. Members that return a single value,
 * such as the indexer, Values and the enumerator, see only the first value of each key.
 * GetOrAddCachedArray runs a factory over a key's whole range once and stores the resulting array
 * in that key's cache slot.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Miletra.Collections;

/// <summary>
/// High-performance, allocation-friendly read-only multimap optimized for small key sets (&lt;= 50).
/// Uses branch-optimized linear scan (faster than binary search for small datasets).
/// </summary>
public sealed class MultiDictionary<TKey, TValue>
    : MicroDictionaryBase<TKey, TValue>
    where TKey : struct, Enum
{
    public static readonly MultiDictionary<TKey, TValue> Empty =
        new MultiDictionary<TKey, TValue>(Array.Empty<TKey>(), Array.Empty<TValue>());

    /// <summary>
    /// Parallel to _keys: entry i gives the offset and length of key i's values within _values.
    /// </summary>
    private readonly (int start, int count)[] _indexMap;

    public MultiDictionary(TKey[] keys, TValue[] values)
        : this(PrepareData(keys, values))
    {
    }

    /// <summary>
    /// The cache and lock arrays are sized to the distinct key count, which gives one slot per key
    /// rather than one per input value.
    /// </summary>
    private MultiDictionary(
        (TKey[] keys, TValue[] values, (int start, int count)[] indexMap) data)
        : base(data.keys, data.values, data.keys.Length)
    {
        _indexMap = data.indexMap;
    }

    /// <summary>
    /// Null inputs become empty arrays before the length check. The capacity limit applies to
    /// distinct keys, so more than 50 input pairs are accepted when keys repeat.
    /// </summary>
    private static (TKey[] keys, TValue[] values, (int start, int count)[] indexMap)
        PrepareData(TKey[] keys, TValue[] values)
    {
        keys ??= Array.Empty<TKey>();
        values ??= Array.Empty<TValue>();

        if (keys.Length != values.Length)
        {
            throw new ArgumentException(
                $"Keys and values must have equal length. Keys: {keys.Length}, Values: {values.Length}.");
        }

        if (keys.Length == 0)
        {
            return ([], [], []);
        }

        var grouped = GroupValues(keys, values);
        var (uniqueKeys, groupedValues, indexMap) = grouped;

        MicroDictionaryCore.ValidateCapacity(uniqueKeys.Length);

        return (uniqueKeys, groupedValues, indexMap);
    }

    private static (TKey[] keys, TValue[] values, (int start, int count)[] indexMap)
        GroupValues(TKey[] keys, TValue[] values)
    {
        if (keys.Length == 0)
        {
            return ([], [], []);
        }

        var comparer = EqualityComparer<TKey>.Default;
        // A rented array can be longer than requested, so only its first distinctCount entries are
        // read. The first pass counts how often each distinct key occurs by searching the keys
        // seen so far.
        var pooledKeys = ArrayPool<TKey>.Shared.Rent(keys.Length);
        var pooledCounts = ArrayPool<int>.Shared.Rent(keys.Length);

        try
        {
            var distinctCount = 0;

            for (var i = 0; i < keys.Length; i++)
            {
                var key = keys[i];
                var found = false;

                for (var j = 0; j < distinctCount; j++)
                {
                    if (!comparer.Equals(pooledKeys[j], key))
                    {
                        continue;
                    }
                    pooledCounts[j]++;
                    found = true;
                    break;
                }

                if (found)
                {
                    continue;
                }
                pooledKeys[distinctCount] = key;
                pooledCounts[distinctCount] = 1;
                distinctCount++;
            }

            // Example: keys [A, B, A] with values [1, 2, 3] give uniqueKeys [A, B] and counts [2,
            // 1]. The running sum turns these into indexMap [(0, 2), (2, 1)], and after the second
            // pass groupedValues is [1, 3, 2].
            var uniqueKeys = new TKey[distinctCount];
            var indexMap = new (int start, int count)[distinctCount];
            var groupedValues = new TValue[keys.Length];

            var startIndex = 0;
            for (var i = 0; i < distinctCount; i++)
            {
                uniqueKeys[i] = pooledKeys[i];
                indexMap[i] = (startIndex, pooledCounts[i]);
                startIndex += pooledCounts[i];
            }

            // The starts are copied into write cursors, so advancing a cursor as each value is
            // placed leaves indexMap unchanged. Values keep their input order within each key.
            var pooledStarts = ArrayPool<int>.Shared.Rent(distinctCount);

            try
            {
                for (var i = 0; i < distinctCount; i++)
                {
                    pooledStarts[i] = indexMap[i].start;
                }

                for (var i = 0; i < keys.Length; i++)
                {
                    var key = keys[i];
                    for (var j = 0; j < distinctCount; j++)
                    {
                        if (!comparer.Equals(uniqueKeys[j], key))
                        {
                            continue;
                        }
                        groupedValues[pooledStarts[j]++] = values[i];
                        break;
                    }
                }
            }
            finally
            {
                ArrayPool<int>.Shared.Return(pooledStarts);
            }

            return (uniqueKeys, groupedValues, indexMap);
        }
        finally
        {
            ArrayPool<TKey>.Shared.Return(pooledKeys);
            ArrayPool<int>.Shared.Return(pooledCounts);
        }
    }

    public override bool TryGetValue(TKey key, int index, out TValue value)
    {
        var keyIndex = MicroDictionaryCore.IndexOf(_keys, key);
        if (keyIndex == -1)
        {
            value = default!;
            return false;
        }

        var (start, count) = _indexMap[keyIndex];
        // The index is checked against this key's own count, so it never reads into the next key's
        // range.
        if (index < 0 || index >= count)
        {
            value = default!;
            return false;
        }

        value = _values[start + index];
        return true;
    }

    public override int GetCount(TKey key)
    {
        var index = MicroDictionaryCore.IndexOf(_keys, key);
        return index == -1 ? 0 : _indexMap[index].count;
    }

    /// <summary>
    /// Retrieves all values associated with the specified key (streaming enumeration).
    /// Use this if you need to iterate or want zero intermediate allocations.
    /// </summary>
    public IEnumerable<TValue> GetValues(TKey key)
    {
        // This is an iterator, so the key is looked up only when enumeration begins, and values
        // are read straight from the grouped array.
        var index = MicroDictionaryCore.IndexOf(_keys, key);
        if (index == -1)
        {
            yield break;
        }

        var (start, count) = _indexMap[index];

        for (var i = 0; i < count; i++)
        {
            yield return _values[start + i];
        }
    }

    /// <summary>
    /// Returns a cached array of transformed results for the specified key.
    /// Memoizes the array so subsequent calls are a direct array read.
    /// Use this if you want to call Count/Any/extension methods safely, or access by index w/o re-projecting values on every call.
    /// </summary>
    public TResult[] GetOrAddCachedArray<TArg, TResult>(
        TKey key,
        TArg arg,
        Func<TArg, TValue, TResult> factory)
    {
        var index = MicroDictionaryCore.IndexOf(_keys, key);
        if (index == -1)
        {
            // A missing key gets a new empty array, and nothing is cached for it.
            return [];
        }

        // The type test also serves as the empty check. If the slot holds an array built for
        // another result type, the test fails, and the locked path rebuilds the array and replaces
        // it.
        if (_cache[index] is TResult[] cached)
        {
            return cached;
        }

        // The slot is checked again under the key's lock, so two concurrent callers asking for the
        // same result type do not both run the factory over this key's values.
        lock (_locks[index])
        {
            if (_cache[index] is TResult[] doubleCheck)
            {
                return doubleCheck;
            }

            var (start, count) = _indexMap[index];
            var results = new TResult[count];

            for (var i = 0; i < count; i++)
            {
                results[i] = factory(arg, _values[start + i]);
            }

            _cache[index] = results;
            return results;
        }
    }

    /// <summary>
    /// For API symmetry with MicroDictionary.GetOrAddCached(key, index, ...),
    /// retrieves the single transformed value at the specified index.
    /// Triggers full array caching internally (same cost as GetOrAddCachedAll).
    /// </summary>
    public override TResult GetOrAddCached<TArg, TResult>(
        TKey key,
        int index,
        TArg arg,
        Func<TArg, TValue, TResult> factory)
    {
        // The whole array for the key is built and cached even when the index is out of range, and
        // that case then returns default.
        var results = GetOrAddCachedArray(key, arg, factory);
        if (index < 0 || index >= results.Length)
        {
            return default!;
        }
        return results[index];
    }

    /// <summary>
    /// Returns all cached transformed results for the specified key.
    /// Does not resort to allocating another array.
    /// </summary>
    public IEnumerable<TResult> GetOrAddCachedAll<TArg, TResult>(
        TKey key,
        TArg arg,
        Func<TArg, TValue, TResult> factory)
    {
        return GetOrAddCachedArray(key, arg, factory);
    }

    public override IEnumerable<TValue> Values
    {
        get
        {
            // Yields the first value of each key's range, one per distinct key, in order of first
            // appearance.
            foreach (var (start, _) in _indexMap)
            {
                yield return _values[start];
            }
        }
    }

    public override TValue this[TKey key]
    {
        get
        {
            var index = MicroDictionaryCore.IndexOf(_keys, key);
            if (index != -1)
            {
                // Returns the first value grouped under the key. The other values are reached
                // through GetValues or TryGetValue with an index.
                return _values[_indexMap[index].start];
            }
            throw new KeyNotFoundException(
                $"Key {key} not found.");
        }
    }

    public override IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        var count = _keys.Length;
        for (var i = 0; i < count; i++)
        {
            // One pair per distinct key, each with its first value, so Count matches the number of
            // pairs yielded.
            yield return new KeyValuePair<TKey, TValue>(
                _keys[i],
                _values[_indexMap[i].start]);
        }
    }
}
