/*
 * Keeps an "update required" request across process restarts by using a flag file in the temp
 * directory. SetUpdateRequired creates the file. A later instance's constructor detects the file,
 * sets an in-memory flag and deletes the file. GetUpdateRequired then reports true once and false
 * on every call after that. Only the constructor reads the file, so a request made through
 * SetUpdateRequired is seen by the next instance created, not by the same one.
 * RemoveUpdateFlagFile tries delete, then move-and-delete, and logs any failure instead of
 * throwing.
 */
using System.IO.Abstractions;
using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.Diagnostics.LogMasking;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Common
{
    public class UpdateTriggerStateManager : IUpdateTriggerStateManager
    {
        private readonly IFileSystem _fileSystem;
        private readonly ILogger<UpdateTriggerStateManager> _logger;
        private readonly string _updateFlagFilePath;
        /// <summary>
        /// Set only in the constructor from the flag file's presence. The first GetUpdateRequired
        /// call that returns true clears it.
        /// </summary>
        private bool _updateRequired;

        public UpdateTriggerStateManager(IFileSystem fileSystem, ILogger<UpdateTriggerStateManager> logger, IBuildInformationProvider buildInformationProvider)
        {
            _fileSystem = fileSystem;
            _logger = logger;

            // The file name is CommandLineActionManager, then the product name, the executable
            // extension and the flag extension, placed in the temp path. Only DiscoveryService
            // uses the Discovery name, and every other product type uses the IT agent name.
            string productType = buildInformationProvider.GetProductType() == InstalledProductType.DiscoveryService ? ComponentConstants.DiscoveryName : ComponentConstants.ItAgentName;

            string binary = ComponentConstants.CommandLineActionManager + productType + ComponentConstants.ExecutableExtension;
            string updateFile = binary + ComponentConstants.UpdateFlagFileExtension;
            _updateFlagFilePath = Path.Combine(fileSystem.Path.GetTempPath(), updateFile);

            if (fileSystem.File.Exists(_updateFlagFilePath))
            {
                _updateRequired = true;
                _logger.LogInformation("Detected a (left over) update file. Will try to perform update");
            }

            // Removing the file right after reading it means each request triggers one update per
            // process start, even when the file was left over from an earlier run.
            RemoveUpdateFlagFile();
        }

        /// <summary>
        /// Creates an empty flag file and disposes the stream at once. It does not change
        /// _updateRequired. A failure returns the exception message in a failed Result.
        /// </summary>
        public Result SetUpdateRequired()
        {
            try
            {
                _logger.LogInformation("Indicating an update is required - Creating update flag file at {FlagFilePath}", _updateFlagFilePath);
                using var updateFlagFile = _fileSystem.File.Create(_updateFlagFilePath);
                return Result.Ok();
            }
            catch (Exception ex)
            {
                _logger.LogInformation("Indicating an update is required failed - Creating update flag file at {FlagFilePath}", _updateFlagFilePath);
                return Result.Fail(ex.Message);
            }
        }

        /// <summary>
        /// This is a one-shot read: the first call after a detected flag returns true and resets
        /// the field, so every later call returns false.
        /// </summary>
        public bool GetUpdateRequired()
        {
            if (_updateRequired == false)
            {
                return false;
            }

            _updateRequired = false;
            return true;
        }

        /// <summary>
        /// Does nothing when no flag file exists. Failures are logged and never thrown, so the
        /// constructor's call cannot abort construction.
        /// </summary>
        public void RemoveUpdateFlagFile()
        {
            if (!_fileSystem.File.Exists(_updateFlagFilePath))
            {
                _logger.LogTrace("Update flag file {FlagFilePath} is not present - Nothing to do", _updateFlagFilePath);
                return;
            }

            try
            {
                _logger.LogDebug("Attempting to remove update flag file at {FlagFilePath}", _updateFlagFilePath);
                _fileSystem.File.Delete(_updateFlagFilePath);

                // Existence is checked again after Delete, and the move fallback runs only if the
                // file is still there.
                if (!_fileSystem.File.Exists(_updateFlagFilePath))
                {
                    _logger.LogDebug("Removed the update flag file at {FlagFilePath}", _updateFlagFilePath);
                    return;
                }

                _logger.LogDebug("Removing the update flag file failed. Trying to move the flag file to temp");
                // A random file name in the temp directory keeps the move from colliding with an
                // existing file. The moved copy is then deleted.
                string tempFile = Path.Combine(_fileSystem.Path.GetTempPath(), _fileSystem.Path.GetRandomFileName());
                _fileSystem.File.Move(_updateFlagFilePath, tempFile);

                _logger.LogDebug("Moved the update flag file to {TempFilePath}", tempFile);
                _logger.LogDebug("Removing {TempFilePath}", tempFile);
                _fileSystem.File.Delete(tempFile);
            }
            catch (Exception)
            {
                try
                {
                    // After an exception, only a move is tried, with no delete. This still clears
                    // the flag path, so the next constructor will not see a request.
                    if (_fileSystem.File.Exists(_updateFlagFilePath))
                    {
                        string tempFile = Path.Combine(_fileSystem.Path.GetTempPath(), _fileSystem.Path.GetRandomFileName());
                        _fileSystem.File.Move(_updateFlagFilePath, tempFile);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogInformation(ex, "Removing update flag file {FlagFilePath} failed", _updateFlagFilePath);
                }

            }
        }
    }
}
