using System;
using System.Collections;
using System.Collections.Generic;

namespace Miletra.Collections;

/// <summary>
/// Base class providing shared structure for MicroDictionary and MultiDictionary.
/// Centralizes caching/locking logic.
/// </summary>
public abstract class MicroDictionaryBase<TKey, TValue>
    : IReadOnlyDictionary<TKey, TValue>
    where TKey : struct, Enum
{
    /// <summary>
    /// All four arrays run parallel by index: slot i of _locks and _cache belongs to key i.
    /// </summary>
    protected readonly TKey[] _keys;
    protected readonly TValue[] _values;
    protected readonly object[] _locks;
    protected readonly object?[] _cache;

    public const int MaxCapacity = MicroDictionaryCore.MaxCapacity;

    /// <summary>
    /// cacheCount must not be smaller than the key count, or a cache lookup by key index runs past
    /// the arrays.
    /// </summary>
    protected MicroDictionaryBase(TKey[] keys, TValue[] values, int cacheCount)
    {
        // Nulls become empty arrays so Count, Keys and lookups never need a null check.
        keys ??= Array.Empty<TKey>();
        values ??= Array.Empty<TValue>();

        _keys = keys;
        _values = values;

        _locks = new object[cacheCount];
        _cache = new object[cacheCount];

        // One lock object per entry so callers filling different slots never block each other.
        for (var i = 0; i < cacheCount; i++)
        {
            _locks[i] = new object();
        }
    }

    public int Count => _keys.Length;

    public IEnumerable<TKey> Keys => _keys;

    /// <summary>
    /// Enumerates the values of this dictionary.
    /// For <see cref="MultiDictionary{TKey, TValue}"/> only the first value of each key is returned.
    /// </summary>
    public abstract IEnumerable<TValue> Values { get; }

    public abstract TValue this[TKey key] { get; }

    public bool ContainsKey(TKey key)
    {
        return MicroDictionaryCore.IndexOf(_keys, key) >= 0;
    }

    /// <summary>
    /// Satisfies IReadOnlyDictionary by asking for the first value of the key.
    /// </summary>
    public bool TryGetValue(TKey key, out TValue value)
    {
        return TryGetValue(key, 0, out value);
    }

    public abstract int GetCount(TKey key);

    /// <summary>
    /// Retrieves a single value by key and index.
    /// For <see cref="MicroDictionary{TKey, TValue}"/>, index must be 0.
    /// For <see cref="MultiDictionary{TKey, TValue}"/>, index selects among multiple values.
    /// </summary>
    public abstract bool TryGetValue(TKey key, int index, out TValue value);

    /// <summary>
    /// Gets or adds a cached result using a factory.
    /// For <see cref="MultiDictionary{TKey, TValue}"/>, caches all values of the key and returns the one at the index.
    /// </summary>
    public TResult GetOrAddCached<TArg, TResult>(
        TKey key,
        TArg arg,
        Func<TArg, TValue, TResult> factory)
    {
        // Index 0 is the only valid index for MicroDictionary and the first value for
        // MultiDictionary.
        return GetOrAddCached(key, 0, arg, factory);
    }

    public abstract TResult GetOrAddCached<TArg, TResult>(
        TKey key,
        int index,
        TArg arg,
        Func<TArg, TValue, TResult> factory);

    public abstract IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
