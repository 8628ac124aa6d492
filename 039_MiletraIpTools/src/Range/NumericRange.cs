using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using NetTools;
using static System.Math;

namespace Miletra.IpTools.Range;

/// <summary>
///     Represents a range of IP addresses
/// </summary>
/// <remarks>
///     Creates a <see cref="NumericRange" />
/// </remarks>
/// <param name="start">The start address of the range</param>
/// <param name="end">The end address of the range</param>
public sealed class NumericRange(UInt128 start, UInt128 end,
        NumericType sourceType = NumericType.Numeric)
    : IComparable<NumericRange>, IEquatable<NumericRange>
{
    /// <summary>
    ///     Creates a <see cref="NumericRange" /> based on a <see cref="IPAddressRange" />
    /// </summary>
    /// <param name="range">The <see cref="IPAddressRange" /></param>
    public NumericRange(IPAddressRange range)
        : this(range.Begin.ToNumber(), range.End.ToNumber())
    {
        // The chained constructor always leaves the type as Numeric, so the family of the range's
        // first address decides it here; the end address is not checked.
        NumericType = range.Begin.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
            ? NumericType.IPv6
            : NumericType.IPv4;
    }

    /// <summary>
    ///     Gets the type of the numeric.
    /// </summary>
    /// <value>
    ///     The type of the numeric.
    /// </value>
    public NumericType NumericType { get; } = sourceType;

    /// <summary>
    ///     Gets the start of the range
    /// </summary>
    public UInt128 Start { get; } = start > end ? end : start;

    /// <summary>
    ///     Gets the end of the range
    /// </summary>
    public UInt128 End { get; } = end < start ? start : end;

    /// <summary>
    ///     Gets the number of numeric addresses in this range
    /// </summary>
    public UInt128 Count => End - Start + 1;

    /// <summary>
    ///     Returns the range as an <see cref="IPAddressRange" />
    /// </summary>
    /// <param name="numericType">Optional, will force a conversion</param>
    /// <returns></returns>
    public IPAddressRange ToIpAddressRange(NumericType? numericType = default)
    {
        // An explicit argument overrides the stored type, which lets a Numeric range be turned
        // into addresses.
        numericType ??= NumericType;

        if(numericType == NumericType.Numeric)
        {
            throw new InvalidOperationException("Don't know to what type of IP to convert to");
        }

        // Any type other than IPv4 is converted with the IPv6 family.
        return numericType == NumericType.IPv4
            ? new IPAddressRange(Start.ToIpAddress(System.Net.Sockets.AddressFamily.InterNetwork),
                End.ToIpAddress(System.Net.Sockets.AddressFamily.InterNetwork))
            : new IPAddressRange(Start.ToIpAddress(System.Net.Sockets.AddressFamily.InterNetworkV6),
                End.ToIpAddress(System.Net.Sockets.AddressFamily.InterNetworkV6));
    }

    /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    ///     <see langword="true" /> if the current object is equal to the <paramref name="other" /> parameter; otherwise,
    ///     <see langword="false" />.
    /// </returns>
    public bool Equals(NumericRange? other)
    {
        if(other is null)
        {
            return false;
        }

        if(ReferenceEquals(this, other))
        {
            return true;
        }

        // The type takes part in equality, so the same Start and End tagged IPv4 and Numeric are
        // not equal.
        return NumericType == other.NumericType && Start.Equals(other.Start) && End.Equals(other.End);
    }

    /// <summary>Indicates whether this instance and a specified object are equal.</summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns>
    ///     <see langword="true" /> if <paramref name="obj" /> and this instance are the same type and represent the
    ///     same value; otherwise, <see langword="false" />.
    /// </returns>
    public override bool Equals(object? obj)
    {
        if(obj == null)
        {
            return false;
        }

        if(ReferenceEquals(this, obj))
        {
            return true;
        }

        if(obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((NumericRange)obj);
    }

    /// <summary>Returns the hash code for this instance.</summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // Hashes the same three fields that Equals compares, keeping equal ranges in the same
        // bucket.
        return HashCode.Combine((int)NumericType, Start, End);
    }

    /// <summary>Implements the operator ==.</summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>
    ///     The result of the operator.
    /// </returns>
    public static bool operator ==(NumericRange left, NumericRange right)
    {
        // The left operand is dereferenced, so a null left side throws instead of comparing.
        return left.Equals(right);
    }

    /// <summary>Implements the operator !=.</summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>
    ///     The result of the operator.
    /// </returns>
    public static bool operator !=(NumericRange left, NumericRange right)
    {
        return !left.Equals(right);
    }

    /// <summary>Implements the operator &lt;.</summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>
    ///     The result of the operator.
    /// </returns>
    public static bool operator <(NumericRange left, NumericRange right)
    {
        return left.CompareTo(right) < 0;
    }

    /// <summary>Implements the operator &gt;.</summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>
    ///     The result of the operator.
    /// </returns>
    public static bool operator >(NumericRange left, NumericRange right)
    {
        return left.CompareTo(right) > 0;
    }

    /// <summary>Implements the operator &gt;=.</summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>
    ///     The result of the operator.
    /// </returns>
    public static bool operator >=(NumericRange left, NumericRange right)
    {
        return left.CompareTo(right) >= 0;
    }

    /// <summary>Implements the operator &lt;=.</summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>
    ///     The result of the operator.
    /// </returns>
    public static bool operator <=(NumericRange left, NumericRange right)
    {
        return left.CompareTo(right) <= 0;
    }

    /// <summary>Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.</summary>
    /// <param name="other">An object to compare with this instance.</param>
    /// <returns>A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="other" /> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other" />. Greater than zero This instance follows <paramref name="other" /> in the sort order.</returns>
    public int CompareTo(NumericRange? other)
    {
        if(other is null)
        {
            return 1;
        }

        // Orders by Start, then by End for ties; NumericType is ignored, so CompareTo can return 0
        // for ranges that Equals reports unequal.
        return Start.CompareTo(other.Start) switch
        {
            > 0 => 1,
            0 => End.CompareTo(other.End),
            _ => -1
        };
    }

    /// <summary>
    ///     Determines whether the supplied range is overlapping with this instance
    /// </summary>
    /// <param name="other">The other </param>
    /// <returns><c>true</c> if ot is overlapping with the specified range; otherwise, <c>false</c>.</returns>
    public bool IsOverlappingWith(NumericRange other)
    {
        // Bounds are inclusive, so ranges that share one address overlap; for [5-10] and [10-20],
        // Min(End) is 10 and Max(Start) is 10.
        return Min(End, other.End) >= Max(Start, other.Start);
    }

    /// <summary>
    ///     Determines whether the supplied range is a direct neighbor of this instance
    /// </summary>
    /// <param name="other">The other </param>
    /// <returns><c>true</c> if it is a neighbor of the specified range; otherwise, <c>false</c>.</returns>
    public bool IsNeighborOf(NumericRange other)
    {
        // Only touching ranges count, in either order; [5-9] and [10-20] are neighbors, while
        // overlapping ranges are not.
        return Start == other.End + 1 || End + 1 == other.Start;
    }

    /// <summary>
    ///     Check if the current instance is part of other
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool IsPartOf(NumericRange other)
    {
        return other.Start <= Start && other.End >= End;
    }

    /// <summary>
    ///     Merges the specified first to one <see cref="NumericRange" />
    /// </summary>
    /// <param name="first">The first.</param>
    /// <param name="second">The second.</param>
    /// <returns><see cref="NumericRange" /></returns>
    /// <exception cref="System.IO.InvalidDataException">
    ///     To merge two ranges they must overlap or be neighbors, <c>first</c>is not
    ///     overlapping or a neighbor of <c>second</c>
    /// </exception>
    public static NumericRange Merge(NumericRange first, NumericRange second)
    {
        // Adjacency is accepted as well as overlap, so [5-9] and [10-20] merge into [5-20].
        if(!first.IsOverlappingWith(second) && !first.IsNeighborOf(second))
        {
            throw new InvalidDataException(
                "Ranges must overlap or must be neighbors to be merged into one range");
        }

        // The result keeps the type of first, whatever the type of second.
        return new NumericRange(Min(first.Start, second.Start), Max(first.End, second.End),
            first.NumericType);
    }

    /// <summary>
    ///     Gets a new range with the result of Start + value  -1
    /// </summary>
    /// <param name="reference"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    ///     Thrown if the new value is lower than 0 or  plus the start is
    ///     bigger than <see cref="UInt128.MaxValue" />
    /// </exception>
    public static NumericRange GetNewRangeWithCount(NumericRange reference, UInt128 value)
    {
        // The upper check keeps Start + value - 1 within UInt128; because UInt128 is unsigned, the
        // first test only rejects zero.
        if(value <= 0 || value > UInt128.MaxValue - reference.Start)
        {
            throw new ArgumentOutOfRangeException(nameof(value));
        }

        // For Start 100 and value 3 the new range is [100-102], with the same start and type as
        // the reference.
        return new NumericRange(reference.Start, reference.Start + value - 1, reference.NumericType);
    }

    /// <summary>
    ///     Subtracts <c>others</c> from current instance.
    ///     <para>
    ///         Example: if the current instance is 192.168.0.0-192.168.0.200, but other contains
    ///         192.168.0.20-192.168.0.40,
    ///     </para>
    ///     <para>
    ///         this method return 192.168.0.0-192.168.0.19, 192.168.0.41-192.168.0.200.
    ///     </para>
    /// </summary>
    /// <param name="others"></param>
    /// <returns></returns>
    public IEnumerable<NumericRange> Subtract(IEnumerable<NumericRange> others)
    {
        List<NumericRange> results = [this];

        // Each subtraction is applied to every piece left by the earlier ones, so one wide range
        // can split into several pieces across passes.
        NumericRange[] sorted = others.OrderBy(x => x).ToArray();

        // With nothing to subtract, the result is this range unchanged.
        if(sorted.Length == 0)
        {
            return results;
        }

        foreach(NumericRange toSubtract in sorted)
        {
            List<NumericRange> current = [];

            foreach(NumericRange x in results)
            {
                current.AddRange(x.Subtract(toSubtract));
            }

            results = current;
        }

        return results;
    }


    /// <summary>
    ///     Subtracts the input from this instance.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public IEnumerable<NumericRange> Subtract(NumericRange other)
    {
        if(!IsOverlappingWith(other))
        {
            yield return this;
            yield break;
        }

        // Fully covered by other, so nothing remains.
        if(IsPartOf(other))
        {
            yield break;
        }

        // The other range lies inside this one and can split it into up to two pieces; a side is
        // left out when the boundaries coincide.
        if(other.IsPartOf(this))
        {
            if(Start < other.Start)
            {
                yield return new NumericRange(Start, other.Start - 1, NumericType);
            }

            if(other.End < End)
            {
                yield return new NumericRange(other.End + 1, End, NumericType);
            }

            yield break;
        }

        // Partial overlap with other starting later: only the low part before other.Start remains.
        if(CompareTo(other) < 0)
        {
            if(Start < other.Start)
            {
                yield return new NumericRange(Start, other.Start - 1, NumericType);
            }

            yield break;
        }

        // Partial overlap with other starting earlier: only the high part after other.End remains.
        if(CompareTo(other) > 0 && other.End < End)
        {
            yield return new NumericRange(other.End + 1, End, NumericType);
        }
    }

    private static UInt128 Min(UInt128 left, UInt128 right)
    {
        return left < right ? left : right;
    }

    private static UInt128 Max(UInt128 left, UInt128 right)
    {
        return left > right ? left : right;
    }

    /// <summary>
    ///     Returns a <see cref="string" /> that represents this instance.
    /// </summary>
    /// <returns>
    ///     A <see cref="string" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // The type is appended only for IP ranges, so [5-9] IPv4 shows its type and a Numeric
        // range shows only the bounds.
        return $"[{Start}-{End}]{(NumericType == NumericType.Numeric ? string.Empty : $" {NumericType}")}";
    }
}
