/*
 * Applies set operations to collections of NumericRange values: merging overlapping or adjacent
 * ranges, removing one set from another, clipping to allowed ranges and capping the total number
 * of addresses. Merge is the base step. Subtract runs both of its inputs through it, and
 * LimitToAllowedRanges runs the allowed set through it. Results are new range objects built
 * through NumericRange's own Merge, Subtract and GetNewRangeWithCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetTools;

namespace Miletra.IpTools.Range;

/// <summary>
///     Handler for <see cref="NumericRange" />
/// </summary>
public static class NumericRangeHandler
{
    /// <summary>
    ///     Merges the specified <see cref="IEnumerable{IpRange}" />
    /// </summary>
    /// <param name="input">The ranges.</param>
    /// <returns></returns>
    public static IEnumerable<NumericRange> Merge(IEnumerable<NumericRange> input)
    {
        // Sorting by Start, then End (NumericRange.CompareTo), lets each range be folded into the
        // ranges already collected in a single pass. On a merge, the NumericType of the earlier
        // range is kept.
        NumericRange[] ranges = input.OrderBy(x => x).ToArray();

        if(ranges.Length < 2)
        {
            return ranges;
        }

        List<NumericRange> merged = [];

        foreach(NumericRange range in ranges)
        {
            // Both overlapping and directly adjacent ranges count, so [1-5] and [6-9] become
            // [1-9]. NumericType is not compared.
            NumericRange[] neighbours = merged.Where(x => x.IsOverlappingWith(range) || x.IsNeighborOf(range))
                .ToArray();

            if(neighbours.Length == 0)
            {
                merged.Add(range);
                continue;
            }

            // The first matching entry absorbs the new range in place, so the list keeps its
            // sorted order.
            for(int i = 0; i < neighbours.Length; i++)
            {
                NumericRange ipRange = neighbours[i];

                if(i == 0)
                {
                    int index = merged.IndexOf(ipRange);
                    merged[index] = NumericRange.Merge(ipRange, range);

                    continue;
                }

                int ind = merged.IndexOf(neighbours[0]);

                merged[ind] = NumericRange.Merge(neighbours[0], ipRange);

                merged.Remove(ipRange);
            }
        }

        return merged;
    }

    /// <summary>
    ///     Subtracts the specified subtractable from the input
    /// </summary>
    /// <param name="input">The ranges.</param>
    /// <param name="toSubtract">The <see cref="IEnumerable{NumericRange }" />to remove</param>
    /// <returns>
    ///     <see cref="NumericRange" />
    /// </returns>
    public static IEnumerable<NumericRange> Subtract(IEnumerable<NumericRange> input,
        IEnumerable<NumericRange> toSubtract)
    {
        // Merging the ranges to remove first means each input range only meets disjoint pieces.
        // Merging the input also joins overlapping input ranges, so the result comes back merged
        // even when nothing is subtracted.
        NumericRange[] merged = Merge(toSubtract).ToArray();
        NumericRange[] singles = Merge(input).ToArray();

        if(merged.Length == 0)
        {
            return singles;
        }

        List<NumericRange> result = [];

        foreach(NumericRange range in singles)
        {
            // Only overlapping pieces are passed on. range.Subtract applies them in sorted order
            // and may split the range, e.g. [0-200] minus [20-40] gives [0-19] and [41-200].
            NumericRange[] intersections = merged.Where(x => x.IsOverlappingWith(range)).ToArray();

            if(intersections.Length == 0)
            {
                result.Add(range);
                continue;
            }

            result.AddRange(range.Subtract(intersections));
        }

        return result;
    }

    /// <summary>
    ///     Limits the specified <see cref="NumericRange" />(s) to the those specified in <paramref name="allowedRanges" />
    /// </summary>
    /// <param name="input">The source ranges</param>
    /// <param name="allowedRanges">The allowed</param>
    /// <returns></returns>
    public static IEnumerable<NumericRange> LimitToAllowedRanges(IEnumerable<NumericRange> input,
        IEnumerable<NumericRange> allowedRanges)
    {
        // Despite its name, this holds the merged allowed ranges. When none are allowed, nothing
        // passes.
        NumericRange[] disAllowed = Merge(allowedRanges).ToArray();

        if(disAllowed.Length == 0)
        {
            return [];
        }

        List<NumericRange> result = [];

        foreach(NumericRange range in input)
        {
            // A range wholly inside one allowed range is kept unchanged. Otherwise it is cut into
            // its intersection with each allowed range it overlaps, e.g. [5-20] with allowed [0-9]
            // and [15-30] yields [5-9] and [15-20]. Input ranges are not merged, so overlapping
            // inputs can give overlapping output.
            if(disAllowed.Any(allowed => range.IsPartOf(allowed)))
            {
                result.Add(range);
                continue;
            }

            NumericRange[] restriction = disAllowed.Where(allowed => range.IsOverlappingWith(allowed)).ToArray();

            if(restriction.Length == 0)
            {
                continue;
            }

            foreach(NumericRange allowed in restriction)
            {
                UInt128 start = Max(range.Start, allowed.Start);
                UInt128 end = Min(range.End, allowed.End);

                if(start <= end)
                {
                    result.Add(new NumericRange(start, end, range.NumericType));
                }
            }
        }

        return result;
    }


    /// <summary>
    ///     Limits the count of ranges to 'maxItems'
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="maxItems">The maximum amount of items.</param>
    /// <returns>NumericRangeHandler split into smaller ones</returns>
    public static IEnumerable<NumericRange> Limit(IEnumerable<NumericRange> input, ushort maxItems)
    {
        // A limit of zero allows no addresses at all.
        if(maxItems == 0)
        {
            return [];
        }

        NumericRange[] sourceRanges = input.ToArray();

        if(sourceRanges.Length == 0)
        {
            return sourceRanges;
        }

        uint count = 0;

        for(int i = 0; i < sourceRanges.Length; i++)
        {
            NumericRange input1 = sourceRanges[i];

            // A single range longer than maxItems is first cut to its first maxItems addresses,
            // because GetNewRangeWithCount keeps Start and moves End.
            if(input1.Count > maxItems)
            {
                sourceRanges[i] = NumericRange.GetNewRangeWithCount(input1, maxItems);
            }

            // After the cut, each range holds at most 65535 addresses, and the running total is
            // kept as a uint.
            count += (uint)sourceRanges[i].Count;
        }

        if(count <= maxItems)
        {
            return sourceRanges;
        }

        uint remaining = count - maxItems;

        while(remaining > 0)
        {
            // Each pass scales every range by the share that must remain, rounding up so no range
            // drops below one address. Example with maxItems 10 and counts 8 and 6: the total is
            // 14 and the factor is 1-4/14, giving 6 and 5 (total 11). The next pass uses factor
            // 1-1/11 and gives 6 and 5 again.
            double factor = (1 - (double)remaining / count);

            count = 0;

            for(int i = 0; i < sourceRanges.Length; i++)
            {
                NumericRange range = NumericRange.GetNewRangeWithCount(sourceRanges[i],
                    (UInt128)Math.Ceiling((double)sourceRanges[i].Count * factor));

                sourceRanges[i] = range;

                count += (uint)range.Count;
            }

            // The loop stops when a pass leaves the surplus unchanged, as in the example above, so
            // the returned total can stay above maxItems.
            if(remaining == count - maxItems)
            {
                break;
            }

            remaining = count - maxItems;
        }

        return sourceRanges;
    }

    private static UInt128 Min(UInt128 left, UInt128 right)
    {
        return left < right ? left : right;
    }

    private static UInt128 Max(UInt128 left, UInt128 right)
    {
        return left > right ? left : right;
    }
}
