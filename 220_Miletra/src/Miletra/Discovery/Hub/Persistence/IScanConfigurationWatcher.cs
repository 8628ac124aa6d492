/*
 * Exposes Watch, whose change token may be null, alongside InvokeChange for raising a change.
 */
using Microsoft.Extensions.Primitives;

namespace Miletra.Discovery.Hub.Persistence;

public interface IScanConfigurationWatcher
{
    void InvokeChange();
    IChangeToken? Watch();
}
