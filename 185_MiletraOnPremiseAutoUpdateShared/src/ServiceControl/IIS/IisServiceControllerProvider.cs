/*
 * Builds IIS service controllers from the sites listed by a fresh ServerManager, either for every
 * site or for the first site whose name matches case-insensitively; each controller gets the
 * shared logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Microsoft.Web.Administration;

namespace Miletra.OnPremise.AutoUpdate.Shared.ServiceControl.IIS;

public class IisServiceControllerProvider : IIisServiceControllerProvider
{
    private readonly ILogger<IisServiceController> _iisLogger;

    public IisServiceControllerProvider(ILogger<IisServiceController> logger)
    {
        _iisLogger = logger;
    }

    public ICollection<IServiceController> GetServices()
    {
        using ServerManager serverManager = new ServerManager();
        return serverManager.Sites.Select(site => (IServiceController)new IisServiceController(site, _iisLogger)).ToList();
    }

    public IServiceController? GetService(string serviceName)
    {
        using ServerManager serverManager = new ServerManager();
        var service = serverManager.Sites.FirstOrDefault(site => site.Name.Equals(serviceName, StringComparison.OrdinalIgnoreCase));
        // Returns null when no site name matches, so callers must check before use.
        return service != null ? new IisServiceController(service, _iisLogger) : null;
    }
}
