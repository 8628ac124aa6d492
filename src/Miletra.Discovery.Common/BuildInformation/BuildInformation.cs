// Missing product code (Miletra.Discovery.Common.BuildInformation), written from 218 (RecognitionApiConfiguration) and 219.
using System.Reflection;

namespace Miletra.Discovery.Common.BuildInformation;

public enum InstalledProductType
{
    Unknown,
    Hub,
    Sensor
}

public interface IBuildInformationProvider
{
    string GetProductVersionString();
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
}
