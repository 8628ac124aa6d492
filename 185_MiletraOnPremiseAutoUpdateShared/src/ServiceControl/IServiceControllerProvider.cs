/*
 * Declares getting every service controller, or a single one by service name.
 */
using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Shared.ServiceControl
{
    public interface IServiceControllerProvider
    {
        ICollection<IServiceController> GetServices();
        IServiceController GetService(string serviceName);
    }
}
