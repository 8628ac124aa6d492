/*
 * Lists the main service and each configured sub-service as installed components, each with a
 * readable display name. A component keeps its service name only when the service controller
 * provider reports that service and it belongs to the installed product family. The family comes
 * from the build information, and when that is missing nothing is yielded. Each component lookup
 * queries the service controller provider again.
 */
using System.Collections.Generic;
using System.Linq;
using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.Constants;
using Miletra.Discovery.Common.Services.Common;
using Miletra.Discovery.Communication.CommunicationMessages;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Common.Service
{
    public class DiscoveryServiceDetector : IDiscoveryServiceDetector
    {
        private readonly IServiceSettingProvider serviceSettingProvider;
        private readonly IServiceControllerProvider serviceControllerProvider;
        private readonly IBuildInformationProvider buildInformationProvider;
        private readonly ILogger<DiscoveryServiceDetector> logger;
        /// <summary>
        /// Maps known service names to display names; GetDisplayName falls back to the raw service
        /// name for anything not listed.
        /// </summary>
        private static readonly Dictionary<string, string> ServiceDisplayNames = new()
        {
            { ProductConstants.NetworkDiscovery.Hub.ServiceName, "Network Discovery Hub" },
            { ProductConstants.NetworkDiscovery.ItSensor.ServiceName, "Network Discovery Sensor" },
            { ProductConstants.NetworkDiscovery.OtSensor.ServiceName, "OT Network Discovery" },
            { ProductConstants.NetworkDiscovery.Update.ServiceName, "Network Discovery Update Component" },
            { ProductConstants.ITAgentDiscovery.Hub.ServiceName, "Discovery Agent Host" },
            { ProductConstants.ITAgentDiscovery.ItSensor.ServiceName, "Discovery Agent" },
            { ProductConstants.ITAgentDiscovery.Update.ServiceName, "Discovery Agent Update Component" },
            { ProductConstants.ITAgentDiscovery.ItAgent.ServiceName, "Discovery Agent Connection Manager" }
        };

        public DiscoveryServiceDetector(IServiceSettingProvider serviceSettingProvider, IServiceControllerProvider serviceControllerProvider, IBuildInformationProvider buildInformationProvider, ILogger<DiscoveryServiceDetector> logger)
        {
            this.serviceSettingProvider = serviceSettingProvider;
            this.serviceControllerProvider = serviceControllerProvider;
            this.buildInformationProvider = buildInformationProvider;
            this.logger = logger;
        }

        /// <summary>
        /// As an iterator, this runs nothing until enumerated, so build information and services
        /// are read at enumeration time and again on each re-enumeration.
        /// </summary>
        public IEnumerable<InstalledComponent> GetDiscoveryServices()
        {
            var buildInformation = buildInformationProvider.GetBuildInformation();
            if (buildInformation == null)
            {
                yield break;
            }

            // The main service is yielded first, then the sub-services in their configured order.
            foreach (var component in EnumerateComponents(serviceSettingProvider.MainServiceName, buildInformation.InstalledProductType))
            {
                yield return component;
            }

            foreach (var subServiceName in serviceSettingProvider.SubServices)
            {
                foreach (var component in EnumerateComponents(subServiceName, buildInformation.InstalledProductType))
                {
                    yield return component;
                }
            }
        }

        private IEnumerable<InstalledComponent> EnumerateComponents(string serviceName, InstalledProductType productType)
        {
            var services = GetServiceNames(productType);
            // Exactly one component is yielded per name. Its service name is empty when the
            // service is not installed, not in the product family, or filtered out.
            yield return new InstalledComponent(GetDisplayName(serviceName), services.Contains(serviceName) ? serviceName : string.Empty);
        }

        private List<string> GetServiceNames(InstalledProductType productType)
        {
            // Any product type other than Network selects the agent family's names.
            var serviceNames = productType == InstalledProductType.Network ?
                new[]
                {
                    ProductConstants.NetworkDiscovery.Hub.ServiceName,
                    ProductConstants.NetworkDiscovery.OtSensor.ServiceName,
                    ProductConstants.NetworkDiscovery.ItSensor.ServiceName,
                    ProductConstants.NetworkDiscovery.Update.ServiceName,
                } :
                new[]
                {
                    ProductConstants.ITAgentDiscovery.Hub.ServiceName,
                    ProductConstants.ITAgentDiscovery.ItSensor.ServiceName,
                    ProductConstants.ITAgentDiscovery.Update.ServiceName,
                    ProductConstants.ITAgentDiscovery.ItAgent.ServiceName,
                };
            var serviceControllers = serviceControllerProvider.GetServices();
            // Only services from the selected family are kept. A name reported twice by the
            // provider stays twice in the list.
            var services = serviceControllers
                .Where(controller => serviceNames.Contains(controller.ServiceName))
                .Select(controller => controller.ServiceName)
                .ToList();

            FilterServiceNames(services, productType);
            logger.LogDebug("Services installed: {ServicesInstalled}", services);
            return services;
        }

        private static void FilterServiceNames(List<string> installedServices, InstalledProductType productType)
        {
            // For the Agent product, the connection manager is dropped from the installed list. A
            // component for that name therefore always gets an empty service name, even when the
            // service is running.
            if (productType == InstalledProductType.Agent && installedServices.Contains(ProductConstants.ITAgentDiscovery.ItAgent.ServiceName))
            {
                installedServices.RemoveAll(sn => sn == ProductConstants.ITAgentDiscovery.ItAgent.ServiceName);
            }
        }

        private static string GetDisplayName(string serviceName)
        {
            // An unlisted name such as "Foo" is returned unchanged as its own display name.
            return ServiceDisplayNames.GetValueOrDefault(serviceName, serviceName);
        }
    }
}
