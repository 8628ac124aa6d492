/*
 * Mirrors IServiceControllerProvider's lookups under its own type: every controller, or one by
 * name.
 */
using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Shared.ServiceControl
{
    public interface IIisServiceControllerProvider
    {
        ICollection<IServiceController> GetServices();
        IServiceController GetService(string serviceName);
    }
}
