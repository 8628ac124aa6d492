/*
 * Resolves the version API endpoint and channels by laying configured options over a built-in
 * default chosen by environment. The Staging environment selects the staging default, and any
 * other value selects the other one. The options are read through monitors on every call, so
 * configuration changes take effect without a restart.
 */
using System;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain.Configuration;
using Miletra.OnPremise.AutoUpdate.Enum;
using Miletra.OnPremise.AutoUpdate.ISA;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.SA.VersionApi;

public class VersionApiConfigurationProvider : IVersionApiConfigurationProvider
{
    private readonly IOptionsMonitor<EnvironmentOptions> _environmentOptionsMonitor;
    private readonly IOptionsMonitor<VersionApiOptions> _versionApiConfigurationMonitor;

    public VersionApiConfigurationProvider(
        IOptionsMonitor<EnvironmentOptions> environmentOptionsMonitor,
        IOptionsMonitor<VersionApiOptions> versionApiConfigurationMonitor)
    {
        _environmentOptionsMonitor = environmentOptionsMonitor;
        _versionApiConfigurationMonitor = versionApiConfigurationMonitor;
    }

    /// <summary>
    /// These are the built-in fallbacks. Both use the same channel and IT channel values and differ
    /// only in endpoint.
    /// </summary>
    private static readonly VersionApiConfiguration DefaultVersionApiConfiguration = new(
        "https://discovery-gateway.versions.example/versions",
        "stable",
        "stable");

    private static readonly VersionApiConfiguration DefaultVersionApiConfigurationStaging = new(
        "https://discovery-gateway.staging-versions.example/versions",
        "stable",
        "stable");

    public VersionApiConfiguration GetConfiguration()
    {
        var versionApiConfiguration = _environmentOptionsMonitor.CurrentValue.Environment
            == ConfigurationEnvironment.Staging
            ? DefaultVersionApiConfigurationStaging
            : DefaultVersionApiConfiguration;
        
        var appsettingsVersionApiConfiguration = _versionApiConfigurationMonitor.CurrentValue;
        
        // Each field is overridden on its own: a null option keeps the default value. Configured
        // channels are lower-cased, while the endpoint is used as given. For example, Channel
        // "Beta" with no EndpointUrl yields the environment's default endpoint and channel "beta".
        return appsettingsVersionApiConfiguration is not null
            ? new VersionApiConfiguration(
                appsettingsVersionApiConfiguration.EndpointUrl ?? versionApiConfiguration.EndpointUrl,
                appsettingsVersionApiConfiguration.Channel?.ToLowerInvariant() ?? versionApiConfiguration.Channel,
                appsettingsVersionApiConfiguration.ItChannel?.ToLowerInvariant() ?? versionApiConfiguration.ItChannel)
            : versionApiConfiguration;
    }
}
