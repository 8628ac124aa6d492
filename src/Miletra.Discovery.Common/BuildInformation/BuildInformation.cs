// Missing product code (Miletra.Discovery.Common.BuildInformation), written from 218 (RecognitionApiConfiguration), 219
// and 223 (the update service: product type, installation folder, default version).
using System.Reflection;
using NuGet.Versioning;

namespace Miletra.Discovery.Common.BuildInformation;

public enum InstalledProductType
{
    Unknown,
    Hub,
    Sensor,
    DiscoveryService,
    ItAgent,
    // the same two products under the names other parts use
    Network = DiscoveryService,
    MiletraDiscovery = DiscoveryService,
    Agent = ItAgent,
    MiletraITAgentDiscovery = ItAgent
}

public class BuildInformation
{
    public InstalledProductType InstalledProductType { get; set; }
}

public static class Build
{
    public static readonly SemanticVersion DefaultVersion = new(0, 0, 0);

    /// <summary>The IT agent's programs carry "Agent" in their name; every other program belongs to the discovery service.</summary>
    public static InstalledProductType DetermineInstalledProductType() =>
        (Assembly.GetEntryAssembly()?.GetName().Name ?? "").Contains("Agent", StringComparison.OrdinalIgnoreCase)
            ? InstalledProductType.ItAgent
            : InstalledProductType.DiscoveryService;
}

public interface IBuildInformationProvider
{
    string GetProductVersionString();
    InstalledProductType GetProductType();
    BuildInformation GetBuildInformation();
    DirectoryInfo GetInstallationDirectory();
}

/// <summary>The version of the entry assembly (its informational version when it has one).</summary>
public class BuildInformationProvider : IBuildInformationProvider
{
    public string GetProductVersionString()
    {
        var assembly = Assembly.GetEntryAssembly() ?? typeof(BuildInformationProvider).Assembly;
        return assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
               ?? assembly.GetName().Version?.ToString() ?? "0.0.0.0";
    }

    public InstalledProductType GetProductType() => Build.DetermineInstalledProductType();

    public BuildInformation GetBuildInformation() => new() { InstalledProductType = GetProductType() };

    /// <summary>The folder the program runs from.</summary>
    public DirectoryInfo GetInstallationDirectory() => new(AppContext.BaseDirectory);
}
