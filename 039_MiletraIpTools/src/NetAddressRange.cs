using System.Buffers.Binary;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.IpTools;

/// <summary>
/// A simple struct for handling IP address ranges in CIDR notation with manual range support.
/// </summary>
[JsonConverter(typeof(NetAddressRangeJsonConverter))]
public readonly struct NetAddressRange : IEquatable<NetAddressRange>, IComparable<NetAddressRange>, ISpanFormattable
{
    /// <summary>The empty/invalid range sentinel.</summary>
    public static readonly NetAddressRange None;

    private readonly NetAddress _start; // Network address for CIDR, start for ranges
    private readonly NetAddress _end;   // Broadcast address for CIDR, end for ranges
    /// <summary>
    /// Kept alongside _isCidr because a /0 CIDR and a manual range both hold 0 here.
    /// </summary>
    private readonly byte _prefixLength; // 0 for manual ranges, actual prefix for CIDR
    private readonly bool _isCidr;

    /// <summary>
    /// Gets the start address of the range (network address for CIDR).
    /// </summary>
    public NetAddress Start => _start;

    /// <summary>
    /// Gets the end address of the range (broadcast address for CIDR).
    /// </summary>
    public NetAddress End => _end;

    /// <summary>
    /// Gets the prefix length for CIDR ranges (0 for manual ranges).
    /// </summary>
    public byte PrefixLength => _isCidr ? _prefixLength : (byte)0;

    /// <summary>
    /// Gets a value indicating whether this is a CIDR range.
    /// </summary>
    public bool IsCidr => _isCidr;

    /// <summary>
    /// Gets a value indicating whether this range is valid (not None or invalid addresses).
    /// </summary>
    public bool IsValid => _start.IsValid && _end.IsValid;

    /// <summary>
    /// Gets a value indicating whether this range represents a single address.
    /// </summary>
    public bool IsSingleHost => _start == _end;

    /// <summary>
    /// Gets a value indicating whether this is an IPv6 range.
    /// </summary>
    public bool IsIpV6 => _start.IsIpV6;

    /// <summary>
    /// Gets a value indicating whether this range is entirely within private (RFC 1918) address space.
    /// </summary>
    public bool IsPrivate => _start.IsPrivate && _end.IsPrivate;

    /// <summary>
    /// Gets a value indicating whether this range is entirely within loopback address space.
    /// </summary>
    public bool IsLoopback => _start.IsLoopback && _end.IsLoopback;

    /// <summary>
    /// Gets the number of addresses in this range (limited to long.MaxValue).
    /// </summary>
    public long Count => _start.GetCount(_end);

    /// <summary>
    /// Gets the network address (start address) of this range.
    /// </summary>
    public NetAddress NetworkAddress => _start;

    /// <summary>
    /// Gets the broadcast address (end address) of this range.
    /// </summary>
    public NetAddress BroadcastAddress => _end;

    /// <summary>
    /// Initializes a new instance of the <see cref="NetAddressRange"/> struct with a CIDR network.
    /// </summary>
    /// <param name="networkAddress">The network address.</param>
    /// <param name="prefixLength">The prefix length (0-32 for IPv4, 0-128 for IPv6).</param>
    /// <exception cref="ArgumentException">Thrown when the network address is invalid.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when the prefix length is out of range.</exception>
    public NetAddressRange(NetAddress networkAddress, byte prefixLength)
    {
        if (!networkAddress.IsValid)
            throw new ArgumentException("Invalid network address", nameof(networkAddress));

        var maxPrefix = networkAddress.IsIpV6 ? 128 : 32;
        if (prefixLength > maxPrefix)
            throw new ArgumentOutOfRangeException(nameof(prefixLength), $"Prefix must be 0-{maxPrefix}");

        // The input is normalized to its network address, so host bits given by the caller are
        // dropped.
        _start = networkAddress.GetNetworkAddress(prefixLength);
        _end = networkAddress.GetBroadcastAddress(prefixLength);
        _prefixLength = prefixLength;
        _isCidr = true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NetAddressRange"/> struct with a manual range.
    /// </summary>
    /// <param name="start">The start address.</param>
    /// <param name="end">The end address.</param>
    /// <exception cref="ArgumentException">Thrown when the addresses are invalid or start is greater than end.</exception>
    public NetAddressRange(NetAddress start, NetAddress end)
    {
        if (!start.IsValid || !end.IsValid)
            throw new ArgumentException("Invalid address");

        if (start.IsIpV6 != end.IsIpV6)
            throw new ArgumentException("Start and end must be same IP version");

        if (start > end)
            throw new ArgumentException("Start must be less than or equal to end");

        _start = start;
        _end = end;
        _prefixLength = 0;
        _isCidr = false;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NetAddressRange"/> struct containing a single address.
    /// </summary>
    /// <param name="address">The single address.</param>
    /// <exception cref="ArgumentException">Thrown when the address is invalid.</exception>
    public NetAddressRange(NetAddress address)
    {
        if (!address.IsValid)
            throw new ArgumentException("Invalid address", nameof(address));

        _start = _end = address;
        // A single address is stored as a full-length CIDR, /32 or /128.
        _prefixLength = (byte)(address.IsIpV6 ? 128 : 32);
        _isCidr = true;
    }

    /// <summary>
    /// Parses an IP address range from CIDR notation, manual range notation, or single address.
    /// </summary>
    /// <param name="input">The input string to parse.</param>
    /// <returns>The parsed IP address range.</returns>
    /// <exception cref="FormatException">Thrown when the input format is invalid.</exception>
    public static NetAddressRange Parse(ReadOnlySpan<char> input)
    {
        return TryParse(input, out var result) ? result : throw new FormatException("Invalid IP address range format");
    }

    /// <summary>
    /// Tries to parse an IP address range from CIDR notation, manual range notation, or single address.
    /// </summary>
    /// <param name="input">The input string to parse.</param>
    /// <param name="result">The parsed IP address range when the method returns <c>true</c>.</param>
    /// <returns><c>true</c> if the input was parsed successfully; otherwise <c>false</c>.</returns>
    public static bool TryParse(ReadOnlySpan<char> input, out NetAddressRange result)
    {
        result = None;

        if (input.IsEmpty)
            return false;

        // Try CIDR notation first
        var slashIndex = input.IndexOf('/');
        if (slashIndex >= 0)
        {
            if (!NetAddress.TryParse(input[..slashIndex], out var network))
                return false;

            // byte.TryParse rejects prefixes above 255 and signs; larger-than-version prefixes are
            // rejected by the constructor below.
            if (!byte.TryParse(input[(slashIndex + 1)..], out var prefix))
                return false;

            // The constructor throws on a bad prefix; TryParse turns that into false.
            try
            {
                result = new NetAddressRange(network, prefix);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Try manual range notation (supports spaces)
        var dashIndex = input.IndexOf('-');
        // The slash is looked for first, so input containing both '/' and '-' is treated as CIDR.
        if (dashIndex >= 0)
        {
            // Trim allows "a - b" as well as "a-b", matching the format TryFormatRange writes.
            var startSpan = input[..dashIndex].Trim();
            var endSpan = input[(dashIndex + 1)..].Trim();

            if (!NetAddress.TryParse(startSpan, out var start))
                return false;

            if (!NetAddress.TryParse(endSpan, out var end))
                return false;

            // Throws for mixed IP versions or start greater than end; both become false here.
            try
            {
                result = new NetAddressRange(start, end);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Try single address
        if (!NetAddress.TryParse(input, out var singleAddress))
            return false;

        result = new NetAddressRange(singleAddress);
        return true;
    }

    /// <summary>
    /// Creates a range from two address objects, automatically detecting if they should be CIDR or manual.
    /// </summary>
    /// <remarks>
    /// This is the legacy API that auto-detects CIDR patterns. For new code where you want explicit control,
    /// consider using <see cref="FromAddressesWithoutCidrDetection(NetAddress, NetAddress, long)"/> instead.
    /// </remarks>
    public static NetAddressRange FromAddresses(NetAddress addr1, NetAddress addr2, long maxSize = 16_777_216L)
    {
        if (!addr1.IsValid || !addr2.IsValid)
            throw new ArgumentException("Invalid address");

        if (addr1.IsIpV6 != addr2.IsIpV6)
            throw new ArgumentException("Addresses must be same IP version");

        // Argument order does not matter; the smaller address always becomes the start.
        var start = addr1 <= addr2 ? addr1 : addr2;
        var end = addr1 > addr2 ? addr1 : addr2;

        // The size cap is checked before CIDR detection, so even an exact CIDR block larger than
        // maxSize is rejected.
        var size = start.GetCount(end);
        if (size > maxSize)
            throw new InvalidOperationException($"Range too large: {size:N0} addresses exceeds maximum of {maxSize:N0}");

        // Check if it could be a CIDR range
        if (TryDetectCidr(start, end, out var cidr))
            return cidr; // Already a valid CIDR

        // Return manual range
        return new NetAddressRange(start, end);
    }

    /// <summary>
    /// Attempts to create a range from two address objects.
    /// </summary>
    public static NetAddressRange? TryFromAddresses(NetAddress addr1, NetAddress addr2, long maxSize = 16_777_216L)
    {
        // Returns null, not None, for every rejection, so callers test HasValue.
        if (!addr1.IsValid || !addr2.IsValid)
            return default;

        if (addr1.IsIpV6 != addr2.IsIpV6)
            return default;

        var start = addr1 <= addr2 ? addr1 : addr2;
        var end = addr1 > addr2 ? addr1 : addr2;

        var size = start.GetCount(end);
        if (size > maxSize)
            return default;

        // Check if it could be a CIDR range
        return TryDetectCidr(start, end, out var cidr) ? cidr : new NetAddressRange(start, end);
    }

    /// <summary>
    /// Creates a manual IP address range from two endpoints without automatically detecting CIDR boundaries.
    /// This method always creates a non-CIDR manual range, even if the addresses match CIDR patterns.
    /// </summary>
    /// <param name="addr1">The first address.</param>
    /// <param name="addr2">The second address.</param>
    /// <param name="maxSize">Maximum allowed range size (default: ~16.7M addresses).</param>
    /// <returns>A manual IP address range.</returns>
    /// <exception cref="ArgumentException">Thrown when addresses are invalid or different IP versions.</exception>
    /// <exception cref="InvalidOperationException">Thrown when range exceeds maximum size.</exception>
    public static NetAddressRange FromAddressesWithoutCidrDetection(NetAddress addr1, NetAddress addr2, long maxSize = 16_777_216L)
    {
        if (!addr1.IsValid || !addr2.IsValid)
            throw new ArgumentException("Invalid address");

        if (addr1.IsIpV6 != addr2.IsIpV6)
            throw new ArgumentException("Addresses must be same IP version");

        var start = addr1 <= addr2 ? addr1 : addr2;
        var end = addr1 > addr2 ? addr1 : addr2;

        var size = start.GetCount(end);
        if (size > maxSize)
            throw new InvalidOperationException($"Range too large: {size:N0} addresses exceeds maximum of {maxSize:N0}");

        return new NetAddressRange(start, end);
    }

    /// <summary>
    /// Tries to detect if two addresses represent a valid CIDR block and returns it if found.
    /// </summary>
    private static bool TryDetectCidr(NetAddress start, NetAddress end, out NetAddressRange cidr)
    {
        // Equal endpoints skip the bit work and yield a full-length prefix.
        if (start == end)
        {
            cidr = new NetAddressRange(start); // Single address is already CIDR
            return true;
        }

        return start.IsIpV6 ? TryDetectIpV6Cidr(start, end, out cidr) : TryDetectIpV4Cidr(start, end, out cidr);
    }

    /// <summary>
    /// Detects if two IPv6 addresses form a valid CIDR block using bit manipulation.
    /// </summary>
    private static bool TryDetectIpV6Cidr(NetAddress start, NetAddress end, out NetAddressRange cidr)
    {
        cidr = None;

        // Use stack-allocated spans to avoid heap allocation
        Span<byte> startBytes = stackalloc byte[16];
        Span<byte> endBytes = stackalloc byte[16];
        start.TryWriteBytes(startBytes, out _);
        end.TryWriteBytes(endBytes, out _);

        var startInt = BinaryPrimitives.ReadUInt128BigEndian(startBytes);
        var endInt = BinaryPrimitives.ReadUInt128BigEndian(endBytes);

        // Find the position of the first differing bit
        var xorResult = startInt ^ endInt;
        var leadingZeros = LeadingZeroCount(xorResult);

        // Calculate prefix length
        var hostBits = 128 - leadingZeros;
        // This equals leadingZeros; the block matches only if start has all host bits clear and
        // end has them all set.
        var prefixLength = (byte)(128 - hostBits);

        // The range must exactly match the network and broadcast addresses of that prefix
        var networkAddress = start.GetNetworkAddress(prefixLength);
        var broadcastAddress = networkAddress.GetBroadcastAddress(prefixLength);

        if (networkAddress == start && broadcastAddress == end)
        {
            cidr = new NetAddressRange(start, prefixLength);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Detects if two IPv4 addresses form a valid CIDR block using bit manipulation.
    /// </summary>
    private static bool TryDetectIpV4Cidr(NetAddress start, NetAddress end, out NetAddressRange cidr)
    {
        cidr = None;

        // Use stack-allocated spans to avoid heap allocation
        Span<byte> startBytes = stackalloc byte[4];
        Span<byte> endBytes = stackalloc byte[4];
        start.TryWriteBytes(startBytes, out _);
        end.TryWriteBytes(endBytes, out _);

        var startInt = BinaryPrimitives.ReadUInt32BigEndian(startBytes);
        var endInt = BinaryPrimitives.ReadUInt32BigEndian(endBytes);

        // Find the position of the first differing bit
        var xorResult = startInt ^ endInt;
        var leadingZeros = BitOperations.LeadingZeroCount(xorResult);

        // Calculate prefix length
        var hostBits = 32 - leadingZeros;
        var prefixLength = (byte)(32 - hostBits);

        // The range must exactly match the network and broadcast addresses of that prefix
        var networkAddress = start.GetNetworkAddress(prefixLength);
        var broadcastAddress = networkAddress.GetBroadcastAddress(prefixLength);

        // If the bounds are not exact block edges the caller falls back to a manual range.
        if (networkAddress == start && broadcastAddress == end)
        {
            cidr = new NetAddressRange(start, prefixLength);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Determines whether the range contains the specified address.
    /// </summary>
    /// <param name="address">The address to check.</param>
    /// <returns><c>true</c> if the range contains the address; otherwise <c>false</c>.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Contains(NetAddress address)
    {
        if (!IsValid || !address.IsValid)
            return false;

        // Addresses of the other IP version are never contained, even if their numeric value falls
        // inside.
        if (address.IsIpV6 != _start.IsIpV6)
            return false;

        return address >= _start && address <= _end;
    }

    /// <summary>
    /// Determines whether this range overlaps with another range.
    /// </summary>
    /// <param name="other">The other range.</param>
    /// <returns>true if the ranges overlap; otherwise, false.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Overlaps(in NetAddressRange other)
    {
        if (!IsValid || !other.IsValid)
            return false;

        if (IsIpV6 != other.IsIpV6)
            return false;

        // Inclusive bounds, so ranges that share only one endpoint address count as overlapping.
        return Start <= other.End && End >= other.Start;
    }

    /// <summary>
    /// Gets the intersection of this range with another range.
    /// </summary>
    /// <param name="other">The other range.</param>
    /// <returns>The intersection range, or NetAddressRange.None if no intersection exists.</returns>
    public NetAddressRange GetIntersection(in NetAddressRange other)
    {
        // Overlaps also rules out invalid ranges and mixed versions, so the constructor below
        // cannot throw.
        if (!Overlaps(in other))
            return None;

        var start = Start > other.Start ? Start : other.Start;
        var end = End < other.End ? End : other.End;

        // The result is always a manual range, even when it happens to be a CIDR block.
        return new NetAddressRange(start, end);
    }

    // foreach support
    public NetAddressRangeEnumerator GetEnumerator() => new(this, 1_000_000L);

    /// <summary>
    /// Fails on the first MoveNext for ranges over a million addresses, not when called, because
    /// this is an iterator.
    /// </summary>
    public IEnumerable<NetAddress> GetAddresses()
    {
        if (!IsValid)
            yield break;

        var count = Count;
        if (count > 1_000_000)
            throw new InvalidOperationException($"Range too large: {count:N0} addresses. Use GetAddresses(maxCount).");

        for (var current = Start; current <= End; current = current.Next())
        {
            yield return current;

            // Stops explicitly at End so Next() at the top of the address space cannot wrap back
            // and loop.
            if (current == End)
                break;
        }
    }

    public IEnumerable<NetAddress> GetAddresses(long maxCount)
    {
        if (!IsValid || maxCount <= 0)
            yield break;

        var current = Start;
        long count = 0;

        // Yields at most maxCount addresses from the start and never throws for large ranges.
        for (; current <= End && count < maxCount; current = current.Next())
        {
            yield return current;
            count++;

            if (current == End)
                break;
        }
    }

    /// <summary>
    /// For CIDR ranges, get the subnets that would result from subdividing by additional prefix bits.
    /// </summary>
    /// <param name="newPrefixLength">The new, more granular prefix length (must be greater than the current).</param>
    /// <returns>An array of subnets, capped at 65,536 entries to prevent excessive array allocations (e.g., /1 to /32 would produce 2.1 billion subnets).</returns>
    public NetAddressRange[] SplitIntoSubnets(byte newPrefixLength)
    {
        if (!IsCidr)
            throw new InvalidOperationException("Can only split CIDR ranges");

        var maxPrefix = IsIpV6 ? 128 : 32;
        if (newPrefixLength <= _prefixLength || newPrefixLength > maxPrefix)
            throw new ArgumentOutOfRangeException(nameof(newPrefixLength), $"New prefix must be between {_prefixLength + 1} and {maxPrefix}");

        var bitsToAdd = newPrefixLength - _prefixLength;
        // For example splitting a /24 into /26 adds 2 bits, giving 4 subnets.
        var subnetCount = 1L << bitsToAdd;

        if (subnetCount > 65536) // Reasonable limit
            throw new InvalidOperationException($"Would create {subnetCount:N0} subnets. Maximum is 65,536.");

        // Use ArrayPool for large arrays to reduce GC pressure
        var useLargeBuffer = subnetCount > 256;
        // Rented arrays can be longer than requested, so only the first subnetCount entries are
        // used.
        var subnets = useLargeBuffer
            ? System.Buffers.ArrayPool<NetAddressRange>.Shared.Rent((int)subnetCount)
            : new NetAddressRange[subnetCount];

        try
        {
            // Block size per subnet; for a /26 in IPv4 that is 1 << 6 = 64 addresses.
            UInt128 incrementValue = IsIpV6 ? (UInt128)1 << (128 - newPrefixLength) : (UInt128)(1U << (32 - newPrefixLength));

            var currentAddr = Start;
            for (var i = 0; i < subnetCount; i++)
            {
                subnets[i] = new NetAddressRange(currentAddr, newPrefixLength);
                // The step after the last subnet is skipped so the address never moves past the
                // parent block.
                if (i < subnetCount - 1)
                {
                    currentAddr = currentAddr.Add((long)incrementValue);
                }
            }

            // Return exact-sized array if we used the pooled buffer
            return useLargeBuffer ? subnets[..(int)subnetCount].ToArray() : subnets;
        }
        finally
        {
            // Returned only after ToArray has copied the used part.
            if (useLargeBuffer)
            {
                // Return rented buffer, not the slice
                System.Buffers.ArrayPool<NetAddressRange>.Shared.Return(subnets, clearArray: false);
            }
        }
    }

    /// <summary>
    /// Deconstructs this range into its start and end addresses using tuple pattern matching.
    /// </summary>
    /// <param name="start">The start address of the range.</param>
    /// <param name="end">The end address of the range.</param>
    public void Deconstruct(out NetAddress start, out NetAddress end)
    {
        start = Start;
        end = End;
    }

    /// <summary>
    /// Converts this range to a tuple of start and end addresses.
    /// </summary>
    /// <returns>A tuple containing the start and end addresses.</returns>
    public (NetAddress Start, NetAddress End) ToAddressPair() => (Start, End);

    /// <inheritdoc/>
    public bool TryFormat(Span<char> destination, out int charsWritten, ReadOnlySpan<char> format, IFormatProvider? provider)
    {
        return TryWriteChars(destination, out charsWritten);
    }

    /// <inheritdoc cref="NetAddress.TryWriteChars"/>
    public bool TryWriteChars(Span<char> destination, out int charsWritten)
    {
        if (!IsValid)
        {
            charsWritten = 0;
            return false;
        }

        // A CIDR with prefix 0 is not written as "/0"; single hosts print as the bare address and
        // others as "start - end".
        return _isCidr && _prefixLength > 0
            ? TryFormatCidr(destination, out charsWritten)
            : _start != _end
                ? TryFormatRange(destination, out charsWritten)
                : _start.TryWriteChars(destination, out charsWritten);
    }

    /// <summary>
    /// Format as CIDR notation using the provided destination.
    /// Format: {network}/{prefix}
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private bool TryFormatCidr(Span<char> destination, out int charsWritten)
    {
        // Write network address
        if (!_start.TryWriteChars(destination, out var networkCharsWritten))
        {
            charsWritten = 0;
            return false;
        }

        // Check if we have space for '/'
        if (destination.Length <= networkCharsWritten)
        {
            charsWritten = 0;
            return false;
        }

        var offset = networkCharsWritten;
        destination[offset++] = '/';

        // Write prefix length
        if (!_prefixLength.TryFormat(destination[offset..], out var prefixCharsWritten))
        {
            charsWritten = 0;
            return false;
        }

        charsWritten = offset + prefixCharsWritten;
        return true;
    }

    /// <summary>
    /// Format as manual range using the provided destination.
    /// Format: {start} - {end}
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private bool TryFormatRange(Span<char> destination, out int charsWritten)
    {
        // Write start address
        if (!_start.TryWriteChars(destination, out var startCharsWritten))
        {
            charsWritten = 0;
            return false;
        }

        // Check if we have space for " - "
        if (destination.Length <= startCharsWritten + 3)
        {
            charsWritten = 0;
            return false;
        }

        var offset = startCharsWritten;

        destination[offset++] = ' ';
        destination[offset++] = '-';
        destination[offset++] = ' ';

        // Write end address
        if (!_end.TryWriteChars(destination[offset..], out var endCharsWritten))
        {
            charsWritten = 0;
            return false;
        }

        charsWritten = offset + endCharsWritten;
        return true;
    }

    string IFormattable.ToString(string? format, IFormatProvider? formatProvider) => ToString();

    /// <summary>
    /// Converts this range to its optimal string representation.
    /// </summary>
    public override string ToString()
    {
        if (!IsValid)
            return "";

        // Sized for the longest forms: two IPv6 addresses of up to 39 chars plus " - ", or an IPv4
        // address plus "/32".
        var bufferSize = IsIpV6 ? 81 : 33; // " - " or "/"
        Span<char> buffer = stackalloc char[bufferSize];

        // Returns an empty string if the address text does not fit the buffer.
        return TryWriteChars(buffer, out var charsWritten) ? new string(buffer[..charsWritten]) : "";
    }

    /// <inheritdoc/>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Equals(NetAddressRange other) => _start == other._start && _end == other._end;

    /// <inheritdoc/>
    public override bool Equals(object? obj) => obj is NetAddressRange other && Equals(other);

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(_start, _end);

    /// <inheritdoc/>
    public int CompareTo(NetAddressRange other)
    {
        // Sorts by start, then by end, so a shorter range with the same start sorts first.
        var startComparison = _start.CompareTo(other._start);
        return startComparison != 0 ? startComparison : _end.CompareTo(other._end);
    }

    /// <summary>Determines whether two ranges are equal.</summary>
    public static bool operator ==(NetAddressRange left, NetAddressRange right) => left.Equals(right);

    /// <summary>Determines whether two ranges are not equal.</summary>
    public static bool operator !=(NetAddressRange left, NetAddressRange right) => !left.Equals(right);

    /// <summary>Determines whether the left range sorts before the right range.</summary>
    public static bool operator <(NetAddressRange left, NetAddressRange right) => left.CompareTo(right) < 0;

    /// <summary>Determines whether the left range sorts after the right range.</summary>
    public static bool operator >(NetAddressRange left, NetAddressRange right) => left.CompareTo(right) > 0;

    /// <summary>Determines whether the left range sorts before or equal to the right range.</summary>
    public static bool operator <=(NetAddressRange left, NetAddressRange right) => left.CompareTo(right) <= 0;

    /// <summary>Determines whether the left range sorts after or equal to the right range.</summary>
    public static bool operator >=(NetAddressRange left, NetAddressRange right) => left.CompareTo(right) >= 0;

    /// <summary>Explicit conversion from NetAddress to NetAddressRange.</summary>
    /// <param name="address">The single IP address to convert to a range.</param>
    /// <returns>A NetAddressRange containing just the specified address.</returns>
    public static explicit operator NetAddressRange(NetAddress address) => new(address);

    /// <summary>
    /// Counts leading zeros in UInt128 by checking the upper and lower 64 bits with BitOperations.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int LeadingZeroCount(UInt128 value)
    {
        // Zero means identical addresses, a full 128-bit prefix.
        if (value == 0)
            return 128;

        // Check if upper 64 bits are zero
        var high = (ulong)(value >> 64);
        if (high != 0)
        {
            return BitOperations.LeadingZeroCount(high);
        }

        // Upper 64 bits are zero, check lower 64 bits
        var low = (ulong)value;
        // Upper half is all zero, so those 64 bits count toward the total.
        return 64 + BitOperations.LeadingZeroCount(low);
    }
}

/// <summary>
/// Enumerator bounded by a maximum address count to prevent accidental DoS.
/// </summary>
public struct NetAddressRangeEnumerator
{
    private readonly NetAddress _end;
    private NetAddress _current;
    private long _remaining;
    private bool _started;

    internal NetAddressRangeEnumerator(NetAddressRange range, long maxCount)
    {
        if (!range.IsValid)
            throw new InvalidOperationException("Cannot enumerate invalid range");

        var count = range.Count;

        // The whole count is checked up front, so a too-large range throws before any address is
        // yielded.
        if (count > maxCount)
            throw new InvalidOperationException($"Range too large: {count:N0} addresses exceeds maximum of {maxCount:N0}");

        _current = range.Start;
        _end = range.End;
        _remaining = count;
        _started = false;
    }

    /// <summary>
    /// Gets the current address in the enumeration.
    /// </summary>
    public NetAddress Current => _current;

    /// <summary>
    /// Advances the enumerator to the next address in the range.
    /// </summary>
    /// <returns>true if there are more addresses; otherwise, false.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool MoveNext()
    {
        if (_remaining <= 0)
            return false;

        // The first call only marks the start as current without advancing.
        if (!_started)
        {
            _started = true;
            _remaining--;

            return true;
        }

        // Stops at End so Next() is never called past the last address.
        if (_current == _end)
            return false;

        _current = _current.Next();

        _remaining--;

        return true;
    }

}
