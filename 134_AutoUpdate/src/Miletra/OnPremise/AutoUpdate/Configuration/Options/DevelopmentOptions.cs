/*
 * Development switches, which are false or null by default; every property is init-only except
 * UpdateToSpecificVersion, whose public setter lets it change after the object is created.
 */
namespace Miletra.OnPremise.AutoUpdate.Configuration.Options;

public class DevelopmentOptions
{
    public const string DevelopmentOptionsSection = "Development";

    public bool ForceInstallation { get; init; }

    public bool IgnoreMaintenanceTime { get; init; }

    public string? OverrideSelfUpdateExecutableLocation { get; init; }

    public bool LaunchDebuggerInSelfUpdate { get; init; }

    public bool IgnoreDailyRun { get; init; }

    public bool ForceRollback { get; init; }

    public string? UpdateToSpecificVersion { get; set; }

    public bool ShouldSideLoadNetworkDiscovery { get; init; }

    public string? CloudLinkingToken { get; init; }
}
