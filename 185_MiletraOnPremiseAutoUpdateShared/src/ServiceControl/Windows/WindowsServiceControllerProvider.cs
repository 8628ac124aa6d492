/*
 * Wraps Windows services as service controllers. It lists every installed service or picks one by
 * case-insensitive name, calling ServiceController.GetServices afresh each time.
 */
using System.Runtime.Versioning;
using System.ServiceProcess;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.Shared.ServiceControl.Windows;

[SupportedOSPlatform("windows")]
public class WindowsServiceControllerProvider : IServiceControllerProvider
{
    private readonly ILogger<WindowsServiceController> _logger;

    public WindowsServiceControllerProvider(ILogger<WindowsServiceController> logger)
    {
        _logger = logger;
    }

    public ICollection<IServiceController> GetServices()
    {
        return ServiceController.GetServices().Select(service => (IServiceController)new WindowsServiceController(service, _logger)).ToList();
    }

    public IServiceController? GetService(string serviceName)
    {
        // SingleOrDefault throws if two services match ignoring case; no match returns null.
        var service = ServiceController.GetServices().SingleOrDefault(service => service.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase));
        if (service == null)
        {
            return null;
        }

        return new WindowsServiceController(service, _logger);
    }
}
