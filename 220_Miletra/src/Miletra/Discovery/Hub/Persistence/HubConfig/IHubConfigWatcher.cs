/*
 * Pairs a trigger, InvokeChange, with Watch, which returns a change token that may be null.
 */
using Microsoft.Extensions.Primitives;

namespace Miletra.Discovery.Hub.Persistence.HubConfig;

public interface IHubConfigWatcher
{
    void InvokeChange();
    IChangeToken? Watch();
}
