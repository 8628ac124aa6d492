/*
 * Turns a registry subkey name into at most one InstalledComponent by testing it against known
 * service names in a fixed order, and lists installed Linux services by product type. When a name
 * matches, the service id, install folder and semantic version are read from the shared service
 * setting provider. A debug message is then logged with the component type, and the component is
 * yielded. The Linux path asks the build information provider for the product type, gets the
 * service names for it, and flattens the components found for each one. Both methods are lazy
 * iterators, so nothing runs until the caller enumerates them.
 */
namespace Miletra.Discovery.Update.Common.Service;

using Discovery.Common.Components;
using Discovery.Common.Constants;
using Discovery.Common.Extensions;
using Discovery.Common.Services.Common;
using Discovery.Communication.CommunicationMessages;
using FluentResults;
using Microsoft.Extensions.Logging;
using NuGet.Versioning;

/// <summary>
///     Detects installed Discovery services and builds <see cref="InstalledComponent" /> entries.
/// </summary>
public partial class DiscoveryServiceDetector : IDiscoveryServiceDetector
{
    /// <summary>
    /// Tests run top to bottom, and the first name found in subkeyName, ignoring case, decides the
    /// branch. A subkey that matches several names therefore yields only the first match, and one
    /// that matches none yields an empty sequence. registryKeyName is used only for the version
    /// lookup.
    /// </summary>
    private IEnumerable<InstalledComponent> GetInstalledServices(
        string subkeyName,
        string registryKeyName)
    {
        if (subkeyName.CaseInsensitiveContains(StringDecoder.bu(615884686)))
        {
            Result<Guid> serviceId = this.serviceSettingProvider.GetServiceId(ServiceType.DiscoveryService);
            string installFolder =
                this.serviceSettingProvider.GetFilePath(ServiceType.DiscoveryService);
            // Id, folder and version are all read before the id is checked, so these lookups run
            // even when the branch then yields nothing. The version may be null and is passed
            // through as it is.
            SemanticVersion? serviceVersion = this.serviceSettingProvider.GetSemanticVersion(
                ServiceType.DiscoveryService,
                registryKeyName,
                installFolder);
            // A failed id lookup ends the sequence empty instead of trying any later branch.
            if (serviceId.IsSuccess is false)
            {
                yield break;
            }

            // Every branch logs with the same message template; only the component type argument
            // differs.
            this.logger.LogDebug(
                StringDecoder.bu(615884692),
                ComponentType.DiscoveryService);

            yield
                return new InstalledComponent(
                    ComponentType.DiscoveryService,
                    serviceId.Value,
                    GetDisplayName(subkeyName),
                    subkeyName,
                    installFolder,
                    serviceVersion);
            // Ends the iterator so that no later branch can also match this subkey.
            yield break;
        }

        if (subkeyName.CaseInsensitiveContains(ProductConstants.NetworkDiscovery.ItSensor.ServiceName))
        {
            Result<Guid> serviceId = this.serviceSettingProvider.GetServiceId(ServiceType.NetworkDiscoveryItSensor);
            string installFolder =
                this.serviceSettingProvider.GetFilePath(ServiceType.NetworkDiscoveryItSensor);
            SemanticVersion? serviceVersion = this.serviceSettingProvider.GetSemanticVersion(
                ServiceType.NetworkDiscoveryItSensor,
                registryKeyName,
                installFolder);
            if (serviceId.IsSuccess is false)
            {
                yield break;
            }

            this.logger.LogDebug(
                StringDecoder.bu(615884692),
                ComponentType.ItSensor);
            yield
                return new InstalledComponent(
                    ComponentType.ItSensor,
                    serviceId.Value,
                    GetDisplayName(subkeyName),
                    subkeyName,
                    installFolder,
                    serviceVersion);
            yield break;
        }

        // This branch reads its id, folder and version under the network-discovery IT sensor
        // service type and yields an ItSensor component, as the branch above does, but it matches
        // on a different service name.
        if (subkeyName.CaseInsensitiveContains(ProductConstants.ITAgentDiscovery.ItSensor.ServiceName))
        {
            Result<Guid> serviceId = this.serviceSettingProvider.GetServiceId(ServiceType.NetworkDiscoveryItSensor);
            string installFolder =
                this.serviceSettingProvider.GetFilePath(ServiceType.NetworkDiscoveryItSensor);
            SemanticVersion? serviceVersion = this.serviceSettingProvider.GetSemanticVersion(
                ServiceType.NetworkDiscoveryItSensor,
                registryKeyName,
                installFolder);
            if (serviceId.IsSuccess is false)
            {
                yield break;
            }

            this.logger.LogDebug(
                StringDecoder.bu(615884692),
                ComponentType.ItSensor);
            yield
                return new InstalledComponent(
                    ComponentType.ItSensor,
                    serviceId.Value,
                    GetDisplayName(subkeyName),
                    subkeyName,
                    installFolder,
                    serviceVersion);
            yield break;
        }

        // OT sensor subkeys are read under the network-discovery OT sensor settings and become an
        // OtSensor component.
        if (subkeyName.CaseInsensitiveContains(ProductConstants.NetworkDiscovery.OtSensor.ServiceName))
        {
            Result<Guid> serviceId = this.serviceSettingProvider.GetServiceId(ServiceType.NetworkDiscoveryOtSensor);
            string installFolder =
                this.serviceSettingProvider.GetFilePath(ServiceType.NetworkDiscoveryOtSensor);
            SemanticVersion? serviceVersion = this.serviceSettingProvider.GetSemanticVersion(
                ServiceType.NetworkDiscoveryOtSensor,
                registryKeyName,
                installFolder);
            if (serviceId.IsSuccess is false)
            {
                yield break;
            }

            this.logger.LogDebug(
                StringDecoder.bu(615884692),
                ComponentType.OtSensor);
            yield
                return new InstalledComponent(
                    ComponentType.OtSensor,
                    serviceId.Value,
                    GetDisplayName(subkeyName),
                    subkeyName,
                    installFolder,
                    serviceVersion);
            yield break;
        }

        // Subkeys that match here are read under the NewItAgent service type and reported as a
        // MiletraAgent component.
        if (subkeyName.CaseInsensitiveContains(StringDecoder.bu(615884608)))
        {
            Result<Guid> serviceId = this.serviceSettingProvider.GetServiceId(ServiceType.NewItAgent);
            string installFolder =
                this.serviceSettingProvider.GetFilePath(ServiceType.NewItAgent);
            SemanticVersion? serviceVersion = this.serviceSettingProvider.GetSemanticVersion(
                ServiceType.NewItAgent,
                registryKeyName,
                installFolder);

            this.logger.LogDebug(StringDecoder.bu(615884692), ComponentType.MiletraAgent);

            yield
                return new InstalledComponent(
                    ComponentType.MiletraAgent,
                    serviceId.Value,
                    GetDisplayName(subkeyName),
                    subkeyName,
                    installFolder,
                    serviceVersion);
            yield break;
        }

        // This is the last check and has no trailing yield break, because the method ends after it
        // anyway.
        if (subkeyName.CaseInsensitiveContains(ProductConstants.ITAgentDiscovery.ItAgent.ServiceName))
        {
            Result<Guid> serviceId = this.serviceSettingProvider.GetServiceId(ServiceType.ItAgent);
            string installFolder =
                this.serviceSettingProvider.GetFilePath(ServiceType.ItAgent);
            SemanticVersion? serviceVersion = this.serviceSettingProvider.GetSemanticVersion(
                ServiceType.ItAgent,
                registryKeyName,
                installFolder);
            if (serviceId.IsSuccess is false)
            {
                yield break;
            }

            this.logger.LogDebug(
                StringDecoder.bu(615884692),
                ComponentType.ItAgent);

            yield
                return new InstalledComponent(
                    ComponentType.ItAgent,
                    serviceId.Value,
                    GetDisplayName(subkeyName),
                    subkeyName,
                    installFolder,
                    serviceVersion);
        }
    }

    /// <inheritdoc />
    public IEnumerable<InstalledComponent> GetInstalledLinuxServices()
    {
        // The product type is read once per enumeration and used both to choose the service names
        // and to enumerate the components of each.
        var productType = this.buildInformationProvider.GetProductType();
        var elements = this.GetServiceNames(productType);
        foreach (var pathElement in elements)
        {
            // Components are passed on as each inner sequence produces them; nothing here removes
            // duplicates across path elements.
            foreach (var service in this.EnumerateComponents(pathElement, productType))
            {
                yield return service;
            }
        }
    }
}
