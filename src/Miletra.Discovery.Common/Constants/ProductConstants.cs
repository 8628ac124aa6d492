// Missing product code (Miletra.Discovery.Common.Constants): the services and programs of the two discovery products
// (223's service detector and settings) and the macOS signing identity its file verifier expects.
namespace Miletra.Discovery.Common.Constants;

public static class ProductConstants
{
    public record Program(string ServiceName, string ExecutableName);

    public static class NetworkDiscovery
    {
        public static readonly Program Hub = new("MiletraDiscoveryHub", "Miletra.Discovery.Hub");
        public static readonly Program ItSensor = new("MiletraDiscoveryITSensor", "Miletra.Discovery.ITSensor");
        public static readonly Program OtSensor = new("MiletraDiscoveryOTSensor", "Miletra.Discovery.OTSensor");
        public static readonly Program Update = new("MiletraDiscoveryUpdate", "Miletra.Discovery.Update");
    }

    public static class ITAgentDiscovery
    {
        public static readonly Program Hub = new("MiletraAgentDiscoveryHub", "Miletra.AgentDiscovery.Hub");
        public static readonly Program ItSensor = new("MiletraAgentDiscoveryITSensor", "Miletra.AgentDiscovery.ITSensor");
        public static readonly Program Update = new("MiletraAgentDiscoveryUpdate", "Miletra.AgentDiscovery.Update");
        public static readonly Program ItAgent = new("MiletraITAgent", "Miletra.ITAgent");
    }
}

public static class MacOsConstants
{
    // The maker's signing certificate and team are not known here: no file verifies against them.
    public const string DigitalCertificateThumbprint = "";
    public const string TeamIdentifier = "";
}
