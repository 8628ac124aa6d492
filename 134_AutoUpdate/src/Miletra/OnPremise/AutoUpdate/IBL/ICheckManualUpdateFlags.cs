/*
 * Declares a call that returns the manual update flags as read-only strings.
 */
namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface ICheckManualUpdateFlags
{
    public IReadOnlyCollection<string> ConsumeManualUpdateFlags();
}
