using NuGet.Versioning;

namespace Miletra.Discovery.Update.Common.Update
{
    /// <summary>
    /// Writes version and environment data into the Windows registry for the installed product.
    /// </summary>
    public interface IUpdateRegistryService
    {
        /// <summary>
        /// Updates the Miletra version in the Windows registry.
        /// </summary>
        /// <param name="newVersion">The new version.</param>
        void UpdateMiletraRegistryKey(SemanticVersion newVersion);

        /// <summary>
        /// Updates the uninstall version in the Windows registry.
        /// </summary>
        /// <param name="newVersion">The new version.</param>
        void UpdateUninstallMiletraRegistryKey(SemanticVersion newVersion);

        /// <summary>
        /// Updates the uninstall msi version in the Windows registry.
        /// </summary>
        /// <param name="newVersion">The new version.</param>
        void UpdateUninstallMiletraRegistryMsiKey(SemanticVersion newVersion);

        /// <summary>
        /// Sets the environment variables for the <paramref name="serviceName"/> in the Windows registry.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="componentDirectory">Home diretcory of the service.</param>
        void SetEnvironmentVariablesForServiceInRegistry(string serviceName, string componentDirectory);
    }
}
