// Missing product code (Miletra.Discovery.Hub.Application.Configuration.Constants), written from ConfigApiClientLicense.
namespace Miletra.Discovery.Hub.Application.Configuration;

public static class Constants
{
    public static class Grpc
    {
        /// <summary>Operation descriptions the config clients log and report failures under.</summary>
        public static class OperationNames
        {
            public const string CheckLicense = "ConfigApiClientLicense_CheckLicense";
        }
    }
}
