/*
 * Decodes little-endian binary blobs into a string table and frozen lookup dictionaries.
 * ReadStrings must run first, since both dictionary readers take its array and resolve each
 * entry's 16-bit value as an index into it; the 32-bit and 64-bit readers differ only in key
 * width.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;
using Miletra.MacTools;

#nullable enable

namespace Miletra.Lookups.MacOui;

/// <summary>
/// Provides methods to look up Mac Addresses against known vendors
/// </summary>
public static partial class Lookup
{
    /// <summary>
    /// The layout is a 32-bit count followed by that many entries, each a 16-bit byte length and
    /// then that many UTF-8 bytes; a span that is too short throws instead of being truncated.
    /// </summary>
    private static string[] ReadStrings(ReadOnlySpan<byte> blob)
    {
        var length = BinaryPrimitives.ReadInt32LittleEndian(blob);
        blob = blob[sizeof(Int32)..];
        var strings = new string[length];
        for (var i = 0; i < length; ++i)
        {
            var strlen = BinaryPrimitives.ReadUInt16LittleEndian(blob);
            blob = blob[sizeof(UInt16)..];
            strings[i] = Encoding.UTF8.GetString(blob[..strlen]);
            blob = blob[strlen..];
        }
        return strings;
    }

    private static FrozenDictionary<TKey, string> ReadDictionaryU32<TKey>(ReadOnlySpan<byte> blob, string[] strings, Func<UInt32, TKey> ctor)
        where TKey : notnull
    {
        var length = BinaryPrimitives.ReadInt32LittleEndian(blob);
        blob = blob[sizeof(Int32)..];
        var buffer = new Dictionary<TKey, string>(length);
        for (var i = 0; i < length; ++i)
        {
            var key = BinaryPrimitives.ReadUInt32LittleEndian(blob);
            var val = BinaryPrimitives.ReadUInt16LittleEndian(blob[sizeof(UInt32)..]);
            blob = blob[(sizeof(UInt32) + sizeof(UInt16))..];
            // Each entry is six bytes, the key and then the string index; a repeated key keeps the
            // last value because the indexer overwrites.
            buffer[ctor(key)] = strings[val];
        }
        return buffer.ToFrozenDictionary();
    }

    private static FrozenDictionary<TKey, string> ReadDictionaryU64<TKey>(ReadOnlySpan<byte> blob, string[] strings, Func<UInt64, TKey> ctor)
        where TKey : notnull
    {
        var length = BinaryPrimitives.ReadInt32LittleEndian(blob);
        blob = blob[sizeof(Int32)..];
        var buffer = new Dictionary<TKey, string>(length);
        for (var i = 0; i < length; ++i)
        {
            var key = BinaryPrimitives.ReadUInt64LittleEndian(blob);
            var val = BinaryPrimitives.ReadUInt16LittleEndian(blob[sizeof(UInt64)..]);
            blob = blob[(sizeof(UInt64) + sizeof(UInt16))..];
            // Entries here are ten bytes: eight for the key and two for the index.
            buffer[ctor(key)] = strings[val];
        }
        return buffer.ToFrozenDictionary();
    }
}
