/*
 * Reports the limit as exceeded only when the counter's current count is strictly greater than the
 * fixed limit, so a count equal to the limit is still within it.
 */
using Miletra.Discovery.Common.License.Interfaces;

namespace Miletra.Discovery.Common.License.Limit;

public class CounterLimit : ILimit
{
    private readonly ICounter counter;
    private readonly int limit;

    public CounterLimit(int limit, ICounter counter)
    {
        this.limit = limit;
        this.counter = counter;
    }

    public bool IsOverLimit()
    {
        return counter.Count() > limit;
    }
}
