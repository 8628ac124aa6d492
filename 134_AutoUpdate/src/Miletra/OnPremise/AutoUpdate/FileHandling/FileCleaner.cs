using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.FileHandling
{
    public class FileCleaner : IFileCleaner
    {
        private readonly IFileSystem _fileSystem;
        private readonly ILogger<FileCleaner> _logger;
        private readonly IOptions<DownloadOptions> _options;
        private readonly IFileUtils _fileUtils;

        public FileCleaner(
            IFileSystem fileSystem,
            ILogger<FileCleaner> logger,
            IOptions<DownloadOptions> options,
            IFileUtils fileUtils)
        {
            _fileSystem = fileSystem;
            _logger = logger;
            _options = options;
            _fileUtils = fileUtils;
        }

        public void CleanupOldDownloadFiles(AutoUpdateVersion versionToKeep)
        {
            try
            {
                if (!_fileSystem.Directory.Exists(_options.Value.DownloadFolder))
                {
                    return;
                }

                List<string> filesInfoToKeep = new List<string> { versionToKeep.FileName };
                filesInfoToKeep.AddRange(versionToKeep.Subcomponents.Select(x => x.FileName));

                List<IFileInfo> filesInfoToRemove = _fileSystem.DirectoryInfo.New(_options.Value.DownloadFolder)
                    .GetFiles()
                    .Where(x => !filesInfoToKeep.Contains(x.Name))
                    .ToList();

                filesInfoToRemove.ForEach(x => _fileUtils.TryDeleteFile(x.FullName));
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "Could not delete old download files.");
            }
        }
    }
}
