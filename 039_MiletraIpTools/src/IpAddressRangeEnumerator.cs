/*
 * Walks a list of address ranges as one flat sequence of addresses. It keeps an outer enumerator
 * over per-range enumerators and drains each inner one before advancing the outer. MoveNext and
 * Dispose share that outer enumerator, and Reset rebuilds it after releasing what the previous
 * pass left behind.
 */
using System.Collections;
using System.Net;
using NetTools;

namespace Miletra.IpTools;

public sealed class IpAddressRangeEnumerator : IEnumerator<IPAddress>
{
    private readonly IList<IPAddressRange> _ipRanges;
    /// <summary>
    /// Starts as an empty enumerator so that Dispose, which Reset calls first, has something to
    /// drain.
    /// </summary>
    private IEnumerator<IEnumerator<IPAddress>> _ipRangeEnumerators = Enumerable.Empty<IEnumerator<IPAddress>>().GetEnumerator();

    public int NumberOfAddresses { get; private set; }

    public bool EndOfList { get; private set; }

    public IPAddress Current => _ipRangeEnumerators.Current.Current;

    object IEnumerator.Current => _ipRangeEnumerators.Current.Current;

    public IpAddressRangeEnumerator(IEnumerable<IPAddressRange> ipRanges)
    {
        _ipRanges = ipRanges.ToList();
        Reset();
    }

    public IpAddressRangeEnumerator(IList<IPAddressRange> ipRanges)
    {
        _ipRanges = ipRanges;

        try
        {
            // Enumerable.Sum over int is checked, so two ranges of int.MaxValue addresses each
            // throw and the count is pinned to int.MaxValue below.
            NumberOfAddresses = ipRanges.Count == 0 ? 0 : ipRanges.Sum(x => x.GetCount());
        }
        catch (OverflowException)
        {
            NumberOfAddresses = int.MaxValue;
        }

        Reset();
    }

    private void Reset()
    {
        Dispose();
        EndOfList = false;
        _ipRangeEnumerators = _ipRanges.Select(x => x.GetEnumerator()).GetEnumerator();
    }

    /// <summary>
    /// Gets all IP addresses in the range.
    /// </summary>
    /// <param name="cancellationToken">Optional. The cancellation token.</param>
    /// <returns>An enumerator that iterates through the addresses in the range.</returns>
    public IEnumerable<IPAddress> GetAll(CancellationToken cancellationToken = default)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            if (MoveNext())
            {
                yield return _ipRangeEnumerators.Current!.Current;
            }
            else
            {
                Dispose(); // Clean up before exiting
                yield break;
            }
        }
    }

    public bool MoveNext()
    {
        // The outer Current is null until the first range is entered, and this call then moves
        // onto it.
        if (_ipRangeEnumerators.Current is null && !_ipRangeEnumerators.MoveNext())
        {
            EndOfList = true;
            return false;
        }

        if (_ipRangeEnumerators.Current!.MoveNext())
        {
            return true;
        }

        _ipRangeEnumerators.Current.Dispose();

        // After the finished range is disposed, the outer enumerator advances one range, and the
        // first address of that range becomes Current.
        if (_ipRangeEnumerators.MoveNext() && _ipRangeEnumerators.Current.MoveNext())
        {
            return true;
        }

        EndOfList = true;

        return false;
    }

    void IEnumerator.Reset()
    {
        Reset();
    }

    public void Dispose()
    {
        // Advancing the outer enumerator creates and disposes each range enumerator not yet
        // reached, before the outer one itself is released.
        while (_ipRangeEnumerators.MoveNext())
        {
            _ipRangeEnumerators.Current!.Dispose();
        }

        _ipRangeEnumerators?.Dispose();
    }
}
