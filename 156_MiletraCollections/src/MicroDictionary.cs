/*
 * Implements a read-only map from enum keys to one value each. The keys and values are parallel
 * arrays held by the base class, and lookups scan them in order through
 * MicroDictionaryCore.IndexOf. The constructor checks that the two arrays have equal length and
 * that there are no more than MaxCapacity keys. GetOrAddCached remembers one factory result per
 * key position in the base class's cache slots, and each slot has its own lock object. A lookup
 * returns the first matching position, so a repeated key only reaches its first value, while
 * enumeration still yields every pair.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Miletra.Collections;

/// <summary>
/// High-performance, allocation-friendly read-only dictionary optimized for small key sets (&lt;= 50).
/// Uses branch-optimized linear scan (faster than binary search for small datasets).
/// </summary>
public sealed class MicroDictionary<TKey, TValue>
    : MicroDictionaryBase<TKey, TValue>
    where TKey : struct, Enum
{
    /// <summary>
    /// Shared empty instance. Prevents allocating empty dictionaries everywhere.
    /// </summary>
    public static readonly MicroDictionary<TKey, TValue> Empty =
        new MicroDictionary<TKey, TValue>(Array.Empty<TKey>(), Array.Empty<TValue>());

    /// <summary>
    /// A null array reaches the base as an empty one, so null keys paired with non-empty values
    /// fail the length check below.
    /// </summary>
    public MicroDictionary(TKey[] keys, TValue[] values)
        : base(keys, values, keys?.Length ?? 0)
    {
        if (_keys.Length != _values.Length)
        {
            throw new ArgumentException(
                $"Keys and values must have equal length. Keys: {_keys.Length}, Values: {_values.Length}.");
        }

        if (_keys.Length == 0)
        {
            return;
        }

        MicroDictionaryCore.ValidateCapacity(_keys.Length);
    }

    public override TResult GetOrAddCached<TArg, TResult>(
        TKey key,
        int index,
        TArg arg,
        Func<TArg, TValue, TResult> factory)
    {
        // Each key holds exactly one value, so any nonzero index counts as absent and returns
        // default without calling the factory.
        if (index != 0)
        {
            return default!;
        }

        var foundIndex = MicroDictionaryCore.IndexOf(_keys, key);
        if (foundIndex == -1)
        {
            return default!;
        }

        // The unlocked read returns an already computed result without taking the lock. The second
        // read under the lock stops two threads from both running the factory for the same key.
        var cached = _cache[foundIndex];
        if (cached is not null)
        {
            return cached is DBNull ? default! : (TResult)cached;
        }

        lock (_locks[foundIndex])
        {
            cached = _cache[foundIndex];
            if (cached is not null)
            {
                return cached is DBNull ? default! : (TResult)cached;
            }

            var result = factory(arg, _values[foundIndex]);
            // A null result is stored as DBNull.Value, so the slot counts as filled and later
            // calls return default instead of running the factory again.
            _cache[foundIndex] = result ?? (object)DBNull.Value;
            return result;
        }
    }

    public override int GetCount(TKey key)
    {
        return ContainsKey(key) ? 1 : 0;
    }

    public override bool TryGetValue(TKey key, int index, out TValue value)
    {
        if (index != 0)
        {
            value = default!;
            return false;
        }

        var foundIndex = MicroDictionaryCore.IndexOf(_keys, key);
        if (foundIndex >= 0)
        {
            value = _values[foundIndex];
            return true;
        }
        value = default!;
        return false;
    }

    public override IEnumerable<TValue> Values => _values;

    public override TValue this[TKey key]
    {
        get
        {
            var index = MicroDictionaryCore.IndexOf(_keys, key);
            if (index != -1)
            {
                return _values[index];
            }
            throw new KeyNotFoundException(
                $"Key {key} not found. see TryGetValue for safe access.");
        }
    }

    public override IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        var count = _keys.Length;
        for (var i = 0; i < count; i++)
        {
            yield return new KeyValuePair<TKey, TValue>(_keys[i], _values[i]);
        }
    }
}
