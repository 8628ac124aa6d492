using Miletra.Discovery.Communication.CommunicationMessages;

namespace Miletra.Discovery.Update.Common.Service
{
    /// <summary>
    /// May return an empty sequence when no Discovery Service is installed.
    /// </summary>
    public interface IDiscoveryServiceDetector
    {
        /// <summary>
        /// Gets all installed Discovery Services.
        /// </summary>
        /// <returns>All installed Discovery Services</returns>
        IEnumerable<InstalledComponent> GetDiscoveryServices();
    }
}
