/*
 * Applies a downloaded update archive to an installed component and records the new version on the
 * host. Update extracts the archive over the folder that holds the component's executable. On
 * macOS it then resets permissions recursively through a bash chmod. Cleanup deletes the archive,
 * or renames it if deletion fails. UpdateVersionInRegistry and SetEnvironmentVariableForService
 * act only on Windows and pass their work to IUpdateRegistryService. UpdateVersionInPlist acts
 * only on macOS. The platform checks make each of these a no-op on the other operating systems, so
 * a caller can invoke all of them without branching on OS.
 */
using System.IO.Abstractions;
using Miletra.Discovery.Common.Services.Common;
using Miletra.Discovery.Common.Communication;
using Miletra.Discovery.Common.Components;
using Miletra.Discovery.Common.Diagnostics;
using Miletra.Discovery.Common.Diagnostics.LogMasking;
using Miletra.Discovery.Common.Plist;
using Miletra.Discovery.Common.SystemInfo;
using Miletra.Discovery.Common.Tasks;
using Miletra.Discovery.Common.Tasks.ShellAction;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Update.Common.FileHandling;
using Miletra.Discovery.Update.Common.Update;
using Miletra.FluentResults;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NuGet.Versioning;

namespace Miletra.Discovery.Update.Common
{
    public class UpdateService : IUpdateService
    {
        private readonly IFileSystem _filesystem;
        private readonly IZipFile _zipFile;
        private readonly IUpdateRegistryService _updateRegistryService;
        private readonly IOperatingSystemHelper _operatingSystemHelper;
        private readonly IPlistHelper _plistHelper;
        private readonly IServiceProvider _serviceProvider;
        private readonly ILogger<UpdateService> _logger;

        public UpdateService(IFileSystem fileSystem, IZipFile zipFile, IUpdateRegistryService updateRegistryService, IOperatingSystemHelper operatingSystemHelper, IPlistHelper plistHelper, IServiceProvider serviceProvider, ILogger<UpdateService> logger)
        {
            _filesystem = fileSystem;
            _zipFile = zipFile;
            _updateRegistryService = updateRegistryService;
            _operatingSystemHelper = operatingSystemHelper;
            _plistHelper = plistHelper;
            _serviceProvider = serviceProvider;
            _logger = logger;
        }

        /// <summary>
        /// Fails without touching disk when the component path has no usable parent folder or that
        /// folder does not exist. An exception from extraction or from the permission fix becomes a
        /// failed Result instead of being thrown.
        /// </summary>
        public Result Update(string sourceArchive, InstalledComponent serviceToUpdate)
        {
            // The component path points at the executable, so the target is its parent. For
            // example, "C:\Svc\svc.exe" gives "C:\Svc".
            string? serviceFolder = _filesystem.Path.GetDirectoryName(serviceToUpdate.Path);

            if (string.IsNullOrWhiteSpace(serviceFolder))
            {
                return Result.Fail("Component path is not valid: " + serviceToUpdate.Path + "Path seems to be NullOrWhiteSpace");
            }

            IDirectoryInfo componentFolder = _filesystem.DirectoryInfo.New(serviceFolder);

            if (!componentFolder.Exists)
            {
                return Result.Fail($"Component directory does not exist: {serviceFolder}");
            }

            try
            {
                _logger.LogDebug("Extracting {Archive} into target directory {Directory}", sourceArchive, componentFolder.FullName);
                // Passing true asks the extractor to delete the files already in the component
                // folder before extracting, so files left from the old version do not stay next to
                // the new ones.
                _zipFile.Extract(sourceArchive, componentFolder.FullName, true);

                // Runs only after a successful extraction, so the chmod sees the newly written
                // files.
                FixTarGzPermissions(componentFolder);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while extracting the update");
                return Result.Fail($"Failed to extract update archive to component folder of {serviceToUpdate.ComponentType}");
            }

            _logger.LogInformation("Successfully extracted {Archive} into target directory {Directory}", sourceArchive, componentFolder.FullName);

            return Result.Ok();
        }

        /// <summary>
        /// Only archive paths that contain the update directory name are deleted. Any other path is
        /// left in place and the method still returns Ok.
        /// </summary>
        public Result Cleanup(string sourceArchive)
        {
            try
            {
                _logger.LogDebug("Attempting to remove {Archive}", sourceArchive);

                if (sourceArchive.Contains(ComponentConstants.LsUpdateDirectoryName, StringComparison.OrdinalIgnoreCase))
                {
                    _filesystem.File.Delete(sourceArchive);
                    _logger.LogInformation("{Archive} was successfully removed", sourceArchive);
                }
                else
                {
                    _logger.LogTrace("{Archive} is no update archive. It with the LsUpdate folder.");
                }
            }
            catch (Exception ex)
            {
                // As a fallback, the archive is renamed by appending a fixed suffix. A successful
                // rename counts as success.
                _logger.LogWarning(ex, "An exception occurred while deleting {Archive}. Attempting to move instead", sourceArchive);
                try
                {
                    _filesystem.File.Move(sourceArchive, sourceArchive + ComponentConstants.OldItAgentMsiLocationString);
                    return Result.Ok();
                }
                catch (Exception e)
                {
                    _logger.LogError(e, "An exception occurred while deleting {Archive}. Attempting to move instead", sourceArchive);
                    return Result.Fail("Neither deleting, nor moving the file succeeded");
                }
            }

            return Result.Ok();
        }

        /// <summary>
        /// Each registry call catches and logs its own failure, so all three run even if an earlier
        /// one fails. The MSI key call does nothing for products other than DiscoveryService.
        /// </summary>
        public void UpdateVersionInRegistry(SemanticVersion newVersion)
        {
            if (_operatingSystemHelper.IsWindows() == false)
            {
                _logger.LogDebug("OS is not Windows, skipping registry update");
                return;
            }

            _logger.LogDebug("Updating registry version to {Version}", newVersion);
            _updateRegistryService.UpdateMiletraRegistryKey(newVersion);
            _updateRegistryService.UpdateUninstallMiletraRegistryKey(newVersion);
            _updateRegistryService.UpdateUninstallMiletraRegistryMsiKey(newVersion);
        }

        public void UpdateVersionInPlist(SemanticVersion newVersion, string plist)
        {
            if (_operatingSystemHelper.IsMacOS() == false)
            {
                _logger.LogDebug("OS is not MacOS, skipping plist update");
                return;
            }

            _logger.LogDebug("Updating plist {Plist} to version {Version}", plist, newVersion);
            // The plist argument is replaced with its formatted form, and that form is used both
            // for the write and in the later log messages.
            plist = _plistHelper.FormatPlist(plist);

            // The boolean from the write only picks the log level. The method returns nothing, so
            // callers cannot see a skipped write.
            if (_plistHelper.SetStringValueForKey(plist, ComponentConstants.MacOSVersionKey, newVersion.ToString()))
            {
                _logger.LogDebug("Storing modified plist for {Plist} with version {Version}", plist, newVersion);
            }
            else
            {
                _logger.LogWarning("Storing modified plist skipped for {Plist} with version {Version}", plist, newVersion);
            }
        }

        /// <summary>
        /// Points the service's environment variables at the folder that holds the component's
        /// executable, and only if that folder exists.
        /// </summary>
        public void SetEnvironmentVariableForService(InstalledComponent component)
        {
            if (_operatingSystemHelper.IsWindows() == false)
            {
                _logger.LogDebug("OS is not Windows, skipping environment variable update");
                return;
            }

            string? serviceFolder = _filesystem.Path.GetDirectoryName(component.Path);

            if (!_filesystem.Directory.Exists(serviceFolder))
            {
                _logger.LogDebug("Unable to set environment variables - Service folder not found ({Folder}) for service {Service}", serviceFolder, component.ComponentName);
                return;
            }

            _updateRegistryService.SetEnvironmentVariablesForServiceInRegistry(component.ComponentService, serviceFolder);
        }

        /// <summary>
        /// Runs only on macOS and only when the folder exists. It resolves IBashHandler from the
        /// service provider on each call and sets mode 755 (owner read/write/execute, others
        /// read/execute) on every item under the folder.
        /// </summary>
        private void FixTarGzPermissions(IDirectoryInfo componentFolder)
        {
            if (!_operatingSystemHelper.IsMacOS() || !componentFolder.Exists)
            {
                return;
            }

            _logger.LogDebug("Fixing directory permissions for tar archive ({Folder})", componentFolder.FullName);

            IBashHandler bashHandler = _serviceProvider.GetRequiredService<IBashHandler>();

            // Inside single quotes, bash cannot escape a quote, so each ' is replaced by '\''
            // (close the quote, add an escaped quote, reopen). For example, /Apps/O'Neil becomes
            // '/Apps/O'\''Neil'.
            string escapedFolder = componentFolder.FullName.Replace("'", "'\\''");
            bashHandler.Execute($"chmod -R 755 '{escapedFolder}'", null);
        }
    }
}
