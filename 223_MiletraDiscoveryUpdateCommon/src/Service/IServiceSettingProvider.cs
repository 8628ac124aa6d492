using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.Services.Common;
using Miletra.FluentResults;
using NuGet.Versioning;

namespace Miletra.Discovery.Update.Common.Service
{
    /// <summary>
    /// Reads per-service installation data.
    /// </summary>
    public interface IServiceSettingProvider
    {
        /// <summary>
        /// Gets the installed ID for a service.
        /// </summary>
        /// <param name="service">The service/App to get the ID for.</param>
        /// <returns>A Result with the ID for the service</returns>
        Result<Guid> GetServiceId(ServiceType service);

        /// <summary>Service name of the product's main program.</summary>
        string MainServiceName { get; }

        /// <summary>Service names of the product's other programs.</summary>
        IEnumerable<string> SubServices { get; }

        /// <summary>
        /// Gets the file path for a service.
        /// </summary>
        /// <param name="service">The service/App to get the ID for.</param>
        /// <returns>The file path for the service.</returns>
        string? GetFilePath(ServiceType service);

        /// <summary>
        /// Gets the service version of the executable file of the service.
        /// </summary>
        /// <param name="service">The service/App to get the ID for.</param>
        /// <param name="productType">Type of the product for determining how the version can be retrieved.</param>
        /// <param name="path">Path to executable file of service.</param>
        /// <returns>A Result with the version number of the executable file for the service</returns>
        SemanticVersion? GetSemanticVersion(ServiceType service, InstalledProductType productType, string path);
    }
}
