/*
 * Turns "*.update" flag files in the Miletra folder under the common application data directory
 * into a list of version numbers, deleting the flags as it reads them so each is reported once.
 * ConsumeManualUpdateFlags finds the folder through GetManualUpdateFlagDirectory, deletes every
 * matched file through the file utilities, then maps the file names to version strings with
 * ToVersionNumber and keeps only those that parse as a Version.
 */
using System;
using System.Collections.Generic;
using IOAbstractions = System.IO.Abstractions;
using System.Linq;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL;

public class CheckManualUpdateFlags : ICheckManualUpdateFlags
{
    private readonly IOAbstractions.IFileSystem _fileSystem;
    private readonly ILogger<CheckManualUpdateFlags> _logger;
    private readonly IFileUtils _fileUtils;

    public CheckManualUpdateFlags(IOAbstractions.IFileSystem fileSystem, ILogger<CheckManualUpdateFlags> logger, IFileUtils fileUtils)
    {
        _fileSystem = fileSystem;
        _logger = logger;
        _fileUtils = fileUtils;
    }

    /// <summary>
    /// A missing folder or a folder without flag files yields an empty list and nothing is deleted.
    /// </summary>
    public IReadOnlyCollection<string> ConsumeManualUpdateFlags()
    {
        string directory = GetManualUpdateFlagDirectory();
        if (!_fileSystem.Path.Exists(directory))
        {
            return [];
        }

        List<string> manualUpdateFlags = _fileSystem.Directory.EnumerateFiles(directory, "*.update").ToList();
        if (manualUpdateFlags.Count == 0)
        {
            return [];
        }

        // Delete manual update flags so they are ignored once the auto update is completed.
        foreach (string manualUpdateFlag in manualUpdateFlags)
        {
            // A failed deletion is logged and the loop goes on; that flag's version is still
            // returned.
            try
            {
                _fileUtils.TryDeleteFile(_fileSystem.Path.Combine(directory, manualUpdateFlag));
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Could not delete manual update flag");
            }
        }

        // Return the version numbers of the manual update flags.
        // Ignore the values that are not version numbers.
        return manualUpdateFlags.Select(ToVersionNumber).Where(versionNumber => Version.TryParse(versionNumber, out _)).ToList();
    }

    /// <summary>
    /// Strips ".update" from the file name, so "7.2.update" gives "7.2"; Version.TryParse needs at
    /// least a major and a minor part, so "7.update" is dropped.
    /// </summary>
    private string ToVersionNumber(string path)
    {
        return _fileSystem.Path.GetFileName(path).Replace(".update", string.Empty);
    }

    /// <summary>
    /// Returns the Miletra directory in the ProgramData folder.
    /// </summary>
    private string GetManualUpdateFlagDirectory()
    {
        string commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        return _fileSystem.Path.Combine(commonApplicationData, "Miletra");
    }
}
