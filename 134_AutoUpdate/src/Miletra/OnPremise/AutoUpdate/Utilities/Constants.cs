/*
 * Holds three fixed name strings as static readonly fields, so callers share a single value for
 * each name.
 */
namespace Miletra.OnPremise.AutoUpdate.Utilities
{
    public static class Constants
    {
        public static readonly string MiletraNetworkDiscovery = "Miletra Network Discovery";

        public static readonly string MiletraOnPremises = "Miletra On-premises";

        public static readonly string MiletraSite = "Miletra Site";

    }
}
