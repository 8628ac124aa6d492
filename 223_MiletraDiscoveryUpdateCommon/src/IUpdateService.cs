using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.FluentResults;
using NuGet.Versioning;

namespace Miletra.Discovery.Update.Common
{
    public interface IUpdateService
    {
        /// <summary>
        /// Extracts the <paramref name="sourceArchive"/> into the target <see cref="serviceToUpdate"/> folder.
        /// </summary>
        /// <param name="sourceArchive">The source archive</param>
        /// <param name="serviceToUpdate">the target folder of the archive.</param>
        /// <returns>Result of the update process.</returns>
        Result Update(string sourceArchive, InstalledComponent serviceToUpdate);

        /// <summary>
        /// Cleanup the <paramref name="sourceArchive"/>.
        /// </summary>
        /// <param name="sourceArchive">The source archive</param>
        /// <returns>Result of the update process.</returns>
        Result Cleanup(string sourceArchive);

        /// <summary>
        /// Only takes effect on Windows; on other systems the call does nothing.
        /// </summary>
        void UpdateVersionInRegistry(SemanticVersion newVersion);

        /// <summary>
        /// Only takes effect on macOS; plist names the property list that receives the version.
        /// </summary>
        void UpdateVersionInPlist(SemanticVersion newVersion, string plist);

        /// <summary>
        /// Only takes effect on Windows, and only when the component's folder exists.
        /// </summary>
        void SetEnvironmentVariableForService(InstalledComponent component);
    }
}
