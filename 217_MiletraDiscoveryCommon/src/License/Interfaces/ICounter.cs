/*
 * Supplies a current count that CounterLimit compares against a licensed limit.
 */
namespace Miletra.Discovery.Common.License.Interfaces;

public interface ICounter
{
    int Count();
}
