namespace Miletra.Packet;

using Miletra.IpTools;
using Miletra.MacTools;
using System;
using System.Buffers;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;
using Miletra.Collections;

/// <summary>
/// Base class for custom packet parsers that efficiently store and retrieve byte data.
/// </summary>
/// <typeparam name="TKey">
/// The type of enumeration key used to uniquely identify packet field ranges (e.g., TcpFields, UdpFields).
/// </typeparam>
public class PacketData<TKey> where TKey : struct, Enum
{
    /// <summary>
    /// Holds only the span from the lowest valid field start to the highest valid field end of the
    /// source, so every stored range is relative to this array, not to the original packet.
    /// </summary>
    private readonly byte[] Bytes;
    /// <summary>
    /// Maps each field key to its range within Bytes; a MultiDictionary is used only when some key
    /// occurs more than once, so a repeated field can be read by occurrence index.
    /// </summary>
    private readonly MicroDictionaryBase<TKey, Range> TermRanges;
    
    /// <summary>
    /// Initializes a new packet parser instance from a source packet using specified ranges.
    /// </summary>
    /// <param name="source">The source packet containing the original byte data.</param>
    /// <param name="keys">Array of field identifiers corresponding to each byte range.</param>
    /// <param name="ranges">Array of byte ranges extracted from the source packet. Invalid ranges are skipped.</param>
    /// <remarks>
    /// <para>
    /// If <paramref name="keys"/> is empty or its length does not match <paramref name="ranges"/>,
    /// an empty parser instance is created (equivalent to <see cref="Empty"/>). This ensures the
    /// parser remains in a valid, usable state even when no valid data is provided.
    /// </para>
    /// <para>
    /// The constructor stores bytes ONLY from the valid start of the first range to the end of the
    /// furthest valid end on each range. This memory-efficient approach avoids duplicating the entire
    /// packet while preserving all field data. Each range start must be less than the source length,
    /// each range end and start must be non-negative. The valid range portion can begin at any position within the packet.
    /// </para>
    /// </remarks>
    public PacketData(PacketBytes source, TKey[] keys, Range[] ranges)
    {
        // Keys and ranges are paired by position, so a length mismatch leaves no reliable pairing
        // and the instance falls back to being empty.
        if (keys.Length == 0 || keys.Length != ranges.Length)
        {
            Bytes = [];
            TermRanges = MicroDictionary<TKey, Range>.Empty;
            return;
        }

        int i;
        int sourceLength = source.Length;
        // Starts at int.MaxValue so the first valid range always lowers it; if it is still
        // int.MaxValue after the loop, no range was usable.
        int minimumTermStartIndex = int.MaxValue;
        int maximumTermEndIndex = 0;
        foreach (Range term in ranges)
        {
            // GetOffset resolves from-end indices against the source length, so a range such as
            // ^4..^0 on a 60-byte source becomes 56..60.
            int termStartIndex = term.Start.GetOffset(sourceLength);
            int termEndIndex = term.End.GetOffset(sourceLength);
            // This pass only finds the byte window to keep; a range with start not below end can
            // still widen it here, although the second pass drops it.
            if (termStartIndex < sourceLength && termStartIndex >= 0 && termEndIndex >= 0)
            {
                if (termStartIndex < minimumTermStartIndex)
                {
                    minimumTermStartIndex = termStartIndex;
                }
                if (termEndIndex > maximumTermEndIndex)
                {
                    maximumTermEndIndex = termEndIndex;
                }
            }
        }

        // An empty or inverted window means there is nothing to copy, so the instance becomes
        // empty instead of holding a zero-length slice.
        if (minimumTermStartIndex == int.MaxValue || minimumTermStartIndex >= sourceLength || minimumTermStartIndex >= maximumTermEndIndex || minimumTermStartIndex < 0)
        {
            Bytes = [];
            TermRanges = MicroDictionary<TKey, Range>.Empty;
            return;
        }

        // Ends past the source are clamped only for the copy; the stored ranges keep their
        // unclamped ends relative to the minimum start.
        if (maximumTermEndIndex > sourceLength)
        {
            maximumTermEndIndex = sourceLength;
        }

        // Example: valid ranges 14..16 and 20..24 on a 60-byte source copy bytes 14..24, so Bytes
        // holds 10 bytes and the ranges become 0..2 and 6..10.
        Bytes = source[minimumTermStartIndex..maximumTermEndIndex].ToArray();

        // Remap ranges relative to minimum start
        Range[] remappedRanges = new Range[ranges.Length];
        TKey[] validKeys = new TKey[keys.Length];
        int validCount = 0;

        // Applies the same validity test as the first pass, plus start < end, so empty or inverted
        // ranges are dropped along with their keys.
        for (i = 0; i < ranges.Length; i++)
        {
            int termStartIndex = ranges[i].Start.GetOffset(sourceLength);
            int termEndIndex = ranges[i].End.GetOffset(sourceLength);

            if (termStartIndex < sourceLength && termStartIndex >= 0 && termEndIndex >= 0 && termStartIndex < termEndIndex)
            {
                // Remap to relative positions
                if (minimumTermStartIndex != 0)
                {
                    // Subtracting the minimum start shifts each range into the coordinates of
                    // Bytes; Max(0, ...) keeps the shifted bounds non-negative.
                    int relativeStart = Math.Max(0, termStartIndex - minimumTermStartIndex);
                    int relativeEnd = Math.Max(0, termEndIndex - minimumTermStartIndex);
                    remappedRanges[validCount] = relativeStart..relativeEnd;
                }
                else
                {
                    // With a zero minimum start the original range already lines up with Bytes and
                    // is kept as given, including any from-end indices.
                    remappedRanges[validCount] = ranges[i];
                }
                validKeys[validCount] = keys[i];
                validCount++;
            }
        }

        if (validCount == 0)
        {
            Bytes = [];
            TermRanges = MicroDictionary<TKey, Range>.Empty;
            return;
        }

        // Trims the arrays only when some entries were dropped, so the common all-valid case
        // reuses them without another copy.
        Range[] finalRanges = validCount == ranges.Length ? remappedRanges : remappedRanges[..validCount];
        TKey[] finalKeys = validCount == keys.Length ? validKeys : validKeys[..validCount];

        // The duplicate scan decides the dictionary type: only a MultiDictionary keeps every
        // occurrence of a repeated key.
        TermRanges = HasDuplicateKeys(finalKeys)
            ? new MultiDictionary<TKey, Range>(finalKeys, finalRanges)
            : new MicroDictionary<TKey, Range>(finalKeys, finalRanges);
    }

    /// <summary>
    /// Protected constructor used by typed parsers to merge two PacketData instances with the same TKey.
    /// Creates a new instance from the concatenated byte arrays of both packet data instances, with
    /// ranges adjusted to reflect their new positions in the combined array.
    /// </summary>
    /// <param name="first">The first PacketData instance.</param>
    /// <param name="second">The second PacketData instance to merge.</param>
    protected PacketData(PacketData<TKey> first, PacketData<TKey> second)
    {
        // Builds a result where every key present in second wins; first contributes only the keys
        // that second lacks, followed by all of second's bytes.
        ArgumentNullException.ThrowIfNull(first);
        ArgumentNullException.ThrowIfNull(second);

        int firstLength = first.Bytes.Length;
        int minimumTermStartIndex = int.MaxValue;
        List<(TKey Key, int AbsStart, int AbsEnd)> firstEntries = [];
        int maximumTermEndIndex = 0;
        bool hasDuplicateKeys = false;

        // Single enumeration of first.TermRanges: compute bounds AND collect entries simultaneously
        foreach (TKey key in first.TermRanges.Keys)
        {
            // Skip keys that exist in the second packet (they will be overridden)
            if (second.TermRanges.ContainsKey(key))
            {
                continue;
            }

            int firstKeyCount = first.TermRanges.GetCount(key);
            if (firstKeyCount > 1)
            {
                hasDuplicateKeys = true;
            }
            for (int occurrence = 0; occurrence < firstKeyCount; occurrence++)
            {
                if (!first.TermRanges.TryGetValue(key, occurrence, out Range term))
                {
                    continue;
                }
                int termStart = term.Start.GetOffset(firstLength);
                int termEnd = term.End.GetOffset(firstLength);
                // Unlike the public constructor, this requires the end to lie within first's bytes
                // so the later copy of first's used window stays in bounds.
                if (termStart >= 0 && termStart < firstLength && termEnd >= 0 && termEnd <= firstLength)
                {
                    if (termStart < minimumTermStartIndex)
                    {
                        minimumTermStartIndex = termStart;
                    }

                    if (termEnd > maximumTermEndIndex)
                    {
                        maximumTermEndIndex = termEnd;
                    }

                    // Absolute offsets within first.Bytes are kept so the ranges can be rebased
                    // once the minimum start is known.
                    firstEntries.Add((key, termStart, termEnd));
                }
            }
        }

        // Count second entries
        int secondKeyCount = 0;
        foreach (TKey key in second.TermRanges.Keys)
        {
            secondKeyCount += second.TermRanges.GetCount(key);
        }

        int totalCount = firstEntries.Count + secondKeyCount;
        if (totalCount == 0)
        {
            Bytes = [];
            TermRanges = MicroDictionary<TKey, Range>.Empty;
            return;
        }

        // Calculate packet boundaries
        int packetStart = firstEntries.Count == 0 ? 0 : maximumTermEndIndex - minimumTermStartIndex;
        int secondPacketOffset = packetStart;
        int secondPacketLength = second.Bytes.Length;

        // Merge bytes using actual slice positions
        Bytes = new byte[packetStart + secondPacketLength];
        // Only the window of first that survives the override is copied, so bytes used only by
        // overridden keys are not carried into the merged array.
        if (packetStart > 0)
        {
            // Copy only the bytes that are actually referenced by first entries
            Span<byte> firstOccupied = first.Bytes.AsSpan(minimumTermStartIndex, packetStart);
            firstOccupied.CopyTo(Bytes);
        }
        // Second's bytes are always copied whole, so its ranges need only the packetStart shift.
        second.Bytes.CopyTo(Bytes, secondPacketOffset);

        // Build merged terms and ranges - reuse first list
        TKey[] mergedTerms = new TKey[totalCount];
        Range[] mergedRanges = new Range[totalCount];
        int mergedDictionaryIndex = 0;

        // Add first range entries (adjust by subtracting minimumTermStartIndex)
        foreach ((TKey key, int absStart, int absEnd) in firstEntries)
        {
            mergedTerms[mergedDictionaryIndex] = key;
            // Rebases first's absolute offsets by the same minimum start used for the copy, so
            // they point into the front part of the merged bytes.
            mergedRanges[mergedDictionaryIndex] = (absStart - minimumTermStartIndex)..(absEnd - minimumTermStartIndex);
            mergedDictionaryIndex++;
        }

        // Add second range entries (adjust by packetStart)
        foreach (TKey key in second.TermRanges.Keys)
        {
            int secondKeyCount2 = second.TermRanges.GetCount(key);
            if (secondKeyCount2 > 1)
            {
                hasDuplicateKeys = true;
            }
            for (int occurrence = 0; occurrence < secondKeyCount2; occurrence++)
            {
                if (!second.TermRanges.TryGetValue(key, occurrence, out Range term))
                {
                    continue;
                }
                int termStart = term.Start.GetOffset(secondPacketLength);
                int termEnd = term.End.GetOffset(secondPacketLength);
                // Second's ranges are resolved against second's own length before shifting; those
                // that do not start inside second's bytes are skipped.
                if (termStart >= 0 && termStart < secondPacketLength && termEnd >= 0)
                {
                    mergedTerms[mergedDictionaryIndex] = key;
                    mergedRanges[mergedDictionaryIndex] = (termStart + secondPacketOffset)..(termEnd + secondPacketOffset);
                    mergedDictionaryIndex++;
                }
            }
        }

        // Entries skipped by the validity checks leave unused slots at the end, which are trimmed
        // so the dictionaries see only filled pairs.
        if (mergedDictionaryIndex < mergedTerms.Length)
        {
            mergedTerms = mergedTerms[..mergedDictionaryIndex];
            mergedRanges = mergedRanges[..mergedDictionaryIndex];
        }

        // The flag only says some key was repeated within one side; the full scan still runs
        // before a MultiDictionary is chosen.
        TermRanges = hasDuplicateKeys && HasDuplicateKeys(mergedTerms)
            ? new MultiDictionary<TKey, Range>(mergedTerms, mergedRanges)
            : new MicroDictionary<TKey, Range>(mergedTerms, mergedRanges);
    }

    // -------------------------------------------------------------------------
    // Static fields
    // -------------------------------------------------------------------------

    private static readonly PacketData<TKey> EMPTY = new(PacketBytes.Empty, [], []);

    /// <summary>Gets an empty parser instance used when no packet data is available.</summary>
    public static PacketData<TKey> Empty => EMPTY;

    // -------------------------------------------------------------------------
    // Protected fields and properties
    // -------------------------------------------------------------------------

    /// <summary>
    /// Extracts a value of type <typeparamref name="T"/> from the ranged data for the specified field.
    /// </summary>
    protected T? GetValue<T>(TKey key, PacketBytesCallback<T?> callback, int index = 0)
    {
        // Copies the callback into a local so the lambda captures that local; the parse result is
        // cached per key and occurrence by GetOrAddCached.
        PacketBytesCallback<T?> callbackCopy = callback;
        return TermRanges.GetOrAddCached(
            key,
            index,
            this,
            (c, range) =>
            {
                PacketBytes source = new(c.Bytes);
                PacketBytes slice = source[range];
                // An empty slice gives default without calling the callback, so callbacks never
                // see zero-length data.
                return slice.IsEmpty ? default : callbackCopy(slice);
            });
    }

    /// <summary>Gets the ASCII string value for the specified field.</summary>
    /// <remarks>Trailing null bytes (<c>\0</c>) and trailing spaces are removed from the result.</remarks>
    protected string? GetAsciiString(TKey key, int index = 0)
    {
        // Results are cached per key and occurrence, so trimming and decoding run once per field.
        return TermRanges.GetOrAddCached(key, index, this, static (c, range) =>
        {
            PacketBytes source = new(c.Bytes);
            PacketBytes slice = source[range];
            if (slice.IsEmpty)
            {
                return null;
            }

            ReadOnlySpan<byte> span = slice;
            int end = span.Length;
            // Strips trailing NUL and space bytes so fixed-width padded text fields return just
            // their text; a field made only of padding returns null.
            while (end > 0 && (span[end - 1] == 0 || span[end - 1] == (byte)' '))
            {
                end--;
            }

            span = span[..end];
            return span.Length != 0 ? Encoding.ASCII.GetString(span) : null;
        });
    }

    /// <summary>Gets the UTF-8 string value for the specified field.</summary>
    /// <remarks>Trailing null bytes (<c>\0</c>) and trailing spaces are removed from the result.</remarks>
    protected string? GetUtf8String(TKey key, int index = 0)
    {
        return TermRanges.GetOrAddCached(key, index, this, static (c, range) =>
        {
            PacketBytes source = new(c.Bytes);
            PacketBytes slice = source[range];
            if (slice.IsEmpty)
            {
                return null;
            }

            // Trailing NUL and space bytes are single-byte code units in UTF-8, so trimming them
            // byte by byte cannot split a multi-byte character.
            ReadOnlySpan<byte> span = slice;
            int end = span.Length;
            while (end > 0 && (span[end - 1] == 0 || span[end - 1] == (byte)' '))
            {
                end--;
            }

            span = span[..end];
            return span.Length != 0 ? Encoding.UTF8.GetString(span) : null;
        });
    }

    /// <summary>Gets all ASCII string values for the specified repeated field.</summary>
    /// <remarks>Trailing null bytes (<c>\0</c>) and trailing spaces are removed from each result.</remarks>
    protected string?[] GetAllAsciiStrings(TKey key)
    {
        // Returns one slot per stored occurrence; a slot is null when that occurrence was empty or
        // only padding.
        int count = TermRanges.GetCount(key);
        if (count == 0)
        {
            return [];
        }

        string?[] values = new string?[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = GetAsciiString(key, i);
        }

        return values;
    }

    /// <summary>Gets all UTF-8 string values for the specified repeated field.</summary>
    /// <remarks>Trailing null bytes (<c>\0</c>) and trailing spaces are removed from each result.</remarks>
    protected string?[] GetAllUtf8Strings(TKey key)
    {
        int count = TermRanges.GetCount(key);
        if (count == 0)
        {
            return [];
        }

        string?[] values = new string?[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = GetUtf8String(key, i);
        }

        return values;
    }

    /// <summary>
    /// Gets a big-endian reader that parses multi-byte numeric fields as big-endian.
    /// </summary>
    protected BigEndianReader BE => new(this);

    /// <summary>
    /// Gets a little-endian reader that parses multi-byte numeric fields as little-endian.
    /// </summary>
    protected LittleEndianReader LE => new(this);

    /// <summary>
    /// Provides big-endian parsing for multi-byte numeric fields.
    /// All reads interpret bytes in most-significant-first order (network byte order).
    /// </summary>
    protected readonly struct BigEndianReader
    {
        private readonly PacketData<TKey> parent;

        /// <summary>Initializes a new instance bound to the specified packet parser.</summary>
        public BigEndianReader(PacketData<TKey> parser)
        {
            parent = parser;
        }

        /// <summary>Gets the unsigned 16-bit integer value for the field at the zero-based repeated-field index using big-endian byte order.</summary>
        public ushort? GetUShort(TKey key, int index = 0) => parent.ReadUShortCore(key, isLittleEndian: false, index);

        /// <summary>Gets the unsigned 32-bit integer value for the field at the zero-based repeated-field index using big-endian byte order.</summary>
        public uint? GetUInt(TKey key, int index = 0) => parent.ReadUIntCore(key, isLittleEndian: false, index);

        /// <summary>Gets the signed 32-bit integer value for the field at the zero-based repeated-field index using big-endian byte order.</summary>
        public int? GetInt(TKey key, int index = 0) => parent.ReadIntCore(key, isLittleEndian: false, index);

        /// <summary>Gets the signed 64-bit integer value for the field at the zero-based repeated-field index using big-endian byte order.</summary>
        public long? GetLong(TKey key, int index = 0) => parent.ReadLongCore(key, isLittleEndian: false, index);

        /// <summary>Gets all unsigned 16-bit integer values for the specified repeated field using big-endian byte order.</summary>
        public ushort?[] GetAllUShorts(TKey key)
        {
            int count = parent.TermRanges.GetCount(key);
            if (count == 0)
            {
                return [];
            }

            ushort?[] values = new ushort?[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = parent.ReadUShortCore(key, isLittleEndian: false, i);
            }

            return values;
        }

        /// <summary>Gets all unsigned 32-bit integer values for the specified repeated field using big-endian byte order.</summary>
        public uint?[] GetAllUInts(TKey key)
        {
            int count = parent.TermRanges.GetCount(key);
            if (count == 0)
            {
                return [];
            }

            uint?[] values = new uint?[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = parent.ReadUIntCore(key, isLittleEndian: false, i);
            }

            return values;
        }

        /// <summary>Gets all signed 32-bit integer values for the specified repeated field using big-endian byte order.</summary>
        public int?[] GetAllInts(TKey key)
        {
            int count = parent.TermRanges.GetCount(key);
            if (count == 0)
            {
                return [];
            }

            int?[] values = new int?[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = parent.ReadIntCore(key, isLittleEndian: false, i);
            }

            return values;
        }

        /// <summary>Gets all signed 64-bit integer values for the specified repeated field using big-endian byte order.</summary>
        public long?[] GetAllLongs(TKey key)
        {
            int count = parent.TermRanges.GetCount(key);
            if (count == 0)
            {
                return [];
            }

            long?[] values = new long?[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = parent.ReadLongCore(key, isLittleEndian: false, i);
            }

            return values;
        }
    }

    /// <summary>
    /// Provides little-endian parsing for multi-byte numeric fields.
    /// All reads interpret bytes in least-significant-first order.
    /// </summary>
    protected readonly struct LittleEndianReader
    {
        private readonly PacketData<TKey> parent;

        /// <summary>Initializes a new instance bound to the specified packet parser.</summary>
        public LittleEndianReader(PacketData<TKey> parser)
        {
            parent = parser;
        }

        /// <summary>Gets the unsigned 16-bit integer value for the field at the zero-based repeated-field index using little-endian byte order.</summary>
        public ushort? GetUShort(TKey key, int index = 0) => parent.ReadUShortCore(key, isLittleEndian: true, index);

        /// <summary>Gets the unsigned 32-bit integer value for the field at the zero-based repeated-field index using little-endian byte order.</summary>
        public uint? GetUInt(TKey key, int index = 0) => parent.ReadUIntCore(key, isLittleEndian: true, index);

        /// <summary>Gets the signed 32-bit integer value for the field at the zero-based repeated-field index using little-endian byte order.</summary>
        public int? GetInt(TKey key, int index = 0) => parent.ReadIntCore(key, isLittleEndian: true, index);

        /// <summary>Gets the signed 64-bit integer value for the field at the zero-based repeated-field index using little-endian byte order.</summary>
        public long? GetLong(TKey key, int index = 0) => parent.ReadLongCore(key, isLittleEndian: true, index);

        /// <summary>Gets all unsigned 16-bit integer values for the specified repeated field using little-endian byte order.</summary>
        public ushort?[] GetAllUShorts(TKey key)
        {
            int count = parent.TermRanges.GetCount(key);
            if (count == 0)
            {
                return [];
            }

            ushort?[] values = new ushort?[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = parent.ReadUShortCore(key, isLittleEndian: true, i);
            }

            return values;
        }

        /// <summary>Gets all unsigned 32-bit integer values for the specified repeated field using little-endian byte order.</summary>
        public uint?[] GetAllUInts(TKey key)
        {
            int count = parent.TermRanges.GetCount(key);
            if (count == 0)
            {
                return [];
            }

            uint?[] values = new uint?[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = parent.ReadUIntCore(key, isLittleEndian: true, i);
            }

            return values;
        }

        /// <summary>Gets all signed 32-bit integer values for the specified repeated field using little-endian byte order.</summary>
        public int?[] GetAllInts(TKey key)
        {
            int count = parent.TermRanges.GetCount(key);
            if (count == 0)
            {
                return [];
            }

            int?[] values = new int?[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = parent.ReadIntCore(key, isLittleEndian: true, i);
            }

            return values;
        }

        /// <summary>Gets all signed 64-bit integer values for the specified repeated field using little-endian byte order.</summary>
        public long?[] GetAllLongs(TKey key)
        {
            int count = parent.TermRanges.GetCount(key);
            if (count == 0)
            {
                return [];
            }

            long?[] values = new long?[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = parent.ReadLongCore(key, isLittleEndian: true, i);
            }

            return values;
        }
    }

    /// <summary>
    /// The slice must hold at least two bytes; longer slices are read from their first two bytes
    /// and the rest is ignored.
    /// </summary>
    private ushort? ReadUShortCore(TKey key, bool isLittleEndian, int index)
    {
        if (!TermRanges.TryGetValue(key, index, out Range term))
        {
            return null;
        }

        PacketBytes source = new(Bytes);
        PacketBytes slice = source[term];
        if (slice.Length < 2)
        {
            return null;
        }

        // Example: bytes 0x01 0x02 read as 0x0102 (258) big-endian and 0x0201 (513) little-endian.
        return isLittleEndian ? BinaryPrimitives.ReadUInt16LittleEndian(slice) : BinaryPrimitives.ReadUInt16BigEndian(slice);
    }

    /// <summary>
    /// Needs at least four bytes; only the first four of a longer slice are read.
    /// </summary>
    private uint? ReadUIntCore(TKey key, bool isLittleEndian, int index)
    {
        if (!TermRanges.TryGetValue(key, index, out Range term))
        {
            return null;
        }

        PacketBytes source = new(Bytes);
        PacketBytes slice = source[term];
        if (slice.Length < 4)
        {
            return null;
        }

        return isLittleEndian ? BinaryPrimitives.ReadUInt32LittleEndian(slice) : BinaryPrimitives.ReadUInt32BigEndian(slice);
    }

    private int? ReadIntCore(TKey key, bool isLittleEndian, int index)
    {
        if (!TermRanges.TryGetValue(key, index, out Range term))
        {
            return null;
        }

        PacketBytes source = new(Bytes);
        PacketBytes slice = source[term];
        if (slice.Length < 4)
        {
            return null;
        }

        return isLittleEndian ? BinaryPrimitives.ReadInt32LittleEndian(slice) : BinaryPrimitives.ReadInt32BigEndian(slice);
    }

    /// <summary>
    /// Needs at least eight bytes; only the first eight of a longer slice are read.
    /// </summary>
    private long? ReadLongCore(TKey key, bool isLittleEndian, int index)
    {
        if (!TermRanges.TryGetValue(key, index, out Range term))
        {
            return null;
        }

        PacketBytes source = new(Bytes);
        PacketBytes slice = source[term];
        if (slice.Length < 8)
        {
            return null;
        }

        return isLittleEndian ? BinaryPrimitives.ReadInt64LittleEndian(slice) : BinaryPrimitives.ReadInt64BigEndian(slice);
    }

    /// <summary>
    /// Gets the byte stored at the ranged position for the specified field.
    /// </summary>
    protected byte? GetByte(TKey key, int index = 0)
    {
        // A missing key or occurrence returns PacketBytes.InvalidByte; no length check is made
        // here on the range's start.
        if (!TermRanges.TryGetValue(key, index, out Range term))
        {
            return PacketBytes.InvalidByte;
        }

        PacketBytes source = new(Bytes);
        // Only the byte at the range's start is read; the rest of a wider range is ignored.
        return source[term.Start.GetOffset(source.Length)];
    }

    /// <summary>
    /// Gets the MAC address parsed from the ranged data for the specified field.
    /// </summary>
    protected MacAddress GetMacAddress(TKey key, int index = 0)
    {
        // A missing key or occurrence gives MacAddress.None; otherwise the whole slice goes to
        // AsMacAddress.
        if (!TermRanges.TryGetValue(key, index, out Range term))
        {
            return MacAddress.None;
        }

        PacketBytes source = new(Bytes);
        return source[term].AsMacAddress();
    }

    /// <summary>
    /// Gets the IP address parsed from the ranged data for the specified field.
    /// </summary>
    protected NetAddress GetIpAddress(TKey key, int index = 0)
    {
        // A missing key or occurrence gives NetAddress.None; otherwise the whole slice goes to
        // AsIpAddress.
        if (!TermRanges.TryGetValue(key, index, out Range term))
        {
            return NetAddress.None;
        }

        PacketBytes source = new(Bytes);
        return source[term].AsIpAddress();
    }

    /// <summary>
    /// Gets a decimal string where each byte is rendered as two zero-padded decimal digits,
    /// iterating bytes from least-significant (last) to most-significant (first).
    /// Example: bytes [3, 9] yield <c>"0903"</c> because 9 -> "09" then 3 -> "03".
    /// If a byte does not have Binary-Coded Decimal (BCD) format, this function returns <c>null</c>.
    /// Pass <paramref name="delimiter"/> to insert that character between every pair of
    /// output characters (i.e. between byte groups). <c>null</c> (default) produces no delimiter.
    /// </summary>
    protected string? GetReversedDecimalString(TKey key, char? delimiter = null, int index = 0)
    {
        // The delimiter is part of the state passed to the cache, so the cached text depends on
        // the delimiter used on the first call.
        return TermRanges.GetOrAddCached(key, index, (Parser: this, Delimiter: delimiter), static (t, range) =>
        {
            PacketBytes source = new(t.Parser.Bytes);
            PacketBytes slice = source[range];
            if (slice.IsEmpty)
            {
                return null;
            }

            byte[] bytes = slice.ToArray();

            // Pre-compute exact output length:
            //   each byte -> 2 decimal digits, plus optional delimiter between adjacent bytes.
            int outputLength = bytes.Length * 2;
            if (t.Delimiter.HasValue && bytes.Length > 1)
            {
                outputLength += bytes.Length - 1;
            }

            // Every nibble must be 0-9 before any output is written; one byte such as 0x1A makes
            // the whole result null.
            foreach (byte value in bytes)
            {
                int low = value & 0x0F;
                int high = value >> 4;
                if (low > 9 || high > 9)
                {
                    return null;
                }
            }

            return string.Create(outputLength, (Bytes: bytes, Tag: t.Delimiter), static (span, arg) =>
            {
                // Write directly into the pre-allocated span: iterate bytes from last to first
                // and within each byte write the tens digit first, then the ones digit.
                int pos = 0;
                for (int i = arg.Bytes.Length - 1; i >= 0; i--)
                {
                    byte value = arg.Bytes[i];
                    // This splits the byte's binary value, not its nibbles, so byte 9 gives "09"
                    // and byte 0x12 gives "18"; a value of 100 or more would give a non-digit tens
                    // character.
                    span[pos++] = (char)('0' + (value / 10));
                    span[pos++] = (char)('0' + (value % 10));
                    // The delimiter goes only after bytes that are not the final, lowest-index
                    // one, so [3, 9] with '-' gives "09-03" and the length matches outputLength.
                    if (arg.Tag.HasValue && i > 0)
                    {
                        span[pos++] = arg.Tag.Value;
                    }
                }
            });
        });
    }

    /// <summary>
    /// Gets a hexadecimal string where the bytes of the specified field are rendered in their
    /// original order and prefixed by the given <paramref name="prefix"/> (default <c>"0x"</c>).
    /// </summary>
    protected string? GetHexString(TKey key, string? prefix = "0x", int index = 0)
    {
        // A null prefix becomes empty; the result is cached per key and occurrence, so a different
        // prefix on a later call does not change the cached text.
        return TermRanges.GetOrAddCached(key, index, (Parser: this, Prefix: prefix ?? string.Empty), static (t, range) =>
        {
            PacketBytes source = new(t.Parser.Bytes);
            PacketBytes slice = source[range];
            if (slice.IsEmpty)
            {
                return null;
            }

            // Each byte maps to exactly two uppercase hex chars; the prefix is copied once.
            string prefix = t.Prefix;
            // Example: two bytes 0xAB 0x01 with prefix "0x" give length 2 + 4 and the text
            // "0xAB01".
            int length = (prefix.Length) + (slice.Length * 2);
            // Passes the backing array and range into the tuple so the state holds no span; the
            // slice is rebuilt inside the writer.
            return string.Create(length, (Bytes: t.Parser.Bytes, Range: range, Prefix: prefix), static (span, arg) =>
            {
                PacketBytes source = new(arg.Bytes);
                PacketBytes sliceSpan = source[arg.Range];
                arg.Prefix.AsSpan().CopyTo(span);
                const string hexTable = "0123456789ABCDEF";
                int pos = arg.Prefix.Length;
                foreach (byte value in sliceSpan)
                {
                    span[pos++] = hexTable[value >> 4];
                    span[pos++] = hexTable[value & 0x0F];
                }
            });
        });
    }

    /// <summary>
    /// Like <see cref="GetHexString"/> but renders each hex digit in lowercase.
    /// </summary>
    protected string? GetLoweredHexString(TKey key, string? prefix = null, int index = 0)
    {
        // The default prefix here is null, unlike GetHexString's "0x", so lowercase output has no
        // prefix unless one is given.
        return TermRanges.GetOrAddCached(key, index, (Parser: this, Prefix: prefix ?? string.Empty), static (t, range) =>
        {
            PacketBytes source = new(t.Parser.Bytes);
            PacketBytes slice = source[range];
            if (slice.IsEmpty)
            {
                return null;
            }

            string prefix = t.Prefix;
            int length = prefix.Length + (slice.Length * 2);
            return string.Create(length, (Bytes: t.Parser.Bytes, Range: range, Prefix: prefix), static (span, arg) =>
            {
                PacketBytes source = new(arg.Bytes);
                PacketBytes sliceSpan = source[arg.Range];
                arg.Prefix.AsSpan().CopyTo(span);
                const string hexTable = "0123456789abcdef";
                int pos = arg.Prefix.Length;
                foreach (byte value in sliceSpan)
                {
                    span[pos++] = hexTable[value >> 4];
                    span[pos++] = hexTable[value & 0x0F];
                }
            });
        });
    }

    /// <summary>
    /// Returns at the first repeated key, so a full scan happens only when every key is distinct.
    /// </summary>
    private static bool HasDuplicateKeys(TKey[] keys)
    {
        HashSet<TKey> hashKeys = new(keys.Length);
        foreach (TKey key in keys)
        {
            if (!hashKeys.Add(key))
            {
                return true;
            }
        }

        return false;
    }

    // -------------------------------------------------------------------------
    // Helper methods
    // -------------------------------------------------------------------------

    /// <summary>
    /// Determines whether the ranged fields reference bytes that differ from the provided packet.
    /// </summary>
    protected bool HasChangesFrom(PacketData<TKey> other)
    {
        // Checks only the keys of other: a key present in other but not here, a differing
        // occurrence count, or differing bytes count as a change; keys only in this instance do
        // not.
        ArgumentNullException.ThrowIfNull(other);

        int otherLength = other.Bytes.Length;

        foreach (TKey key in other.TermRanges.Keys)
        {
            int otherTermsCount = other.TermRanges.GetCount(key);
            int thisTermsCount = TermRanges.GetCount(key);

            if (thisTermsCount == 0)
            {
                return true;
            }

            if (otherTermsCount != thisTermsCount)
            {
                return true;
            }

            for (int i = 0; i < otherTermsCount; i++)
            {
                if (!other.TermRanges.TryGetValue(key, i, out Range other_range))
                {
                    return true;
                }

                if (!TermRanges.TryGetValue(key, i, out Range this_range))
                {
                    return true;
                }

                int otherStart = other_range.Start.GetOffset(otherLength);
                int otherEnd = other_range.End.GetOffset(otherLength);
                int thisLength = Bytes.Length;
                int thisStart = this_range.Start.GetOffset(thisLength);
                int thisEnd = this_range.End.GetOffset(thisLength);

                // Pairs whose ranges fall outside their arrays are skipped, and such pairs never
                // count as a change.
                if (otherStart >= 0 && otherEnd >= otherStart && otherEnd <= otherLength &&
                    thisStart >= 0 && thisEnd >= thisStart && thisEnd <= thisLength)
                {
                    ReadOnlySpan<byte> otherSpan = other.Bytes.AsSpan(otherStart, otherEnd - otherStart);
                    ReadOnlySpan<byte> thisSpan = Bytes.AsSpan(thisStart, thisEnd - thisStart);
                    if (!otherSpan.SequenceEqual(thisSpan))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>Callback used by <see cref="GetValue"/> to parse typed data from a sliced packet.</summary>
    protected delegate TResult PacketBytesCallback<out TResult>(PacketBytes data);

    /// <summary>
    /// Merges values from the specified packet parser into this parser
    /// indicating whether any source byte differs from the previous state.
    /// </summary>
    public virtual PacketData<TKey> Merge(PacketData<TKey> other, out bool changed)
    {
        ArgumentNullException.ThrowIfNull(other);

        // The change check compares against this instance before merging, so it reports whether
        // other's fields differ from what is held now.
        changed = HasChangesFrom(other);

        // Returns a new instance and leaves this one unchanged; fields in other replace those of
        // the same key here.
        return new(this, other);
    }

    /// <summary>
    /// Merges values from the specified packet parser into this parser.
    /// </summary>
    public virtual PacketData<TKey> Merge(PacketData<TKey> other)
    {
        ArgumentNullException.ThrowIfNull(other);
        return new(this, other);
    }
}
