/*
 * Validates an update package in two stages. First the archive's checksum and size are verified
 * against the expected values. Then the archive is extracted into a fresh temporary folder, and
 * the installers whose names start with the product prefix are checked against the installer hash.
 * The temporary folder is deleted in the finally block, whether the installer checks pass, fail or
 * throw.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Update.Common.FileHandling;
using Miletra.Discovery.Update.Common.FileVerification;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Common.Prerequisites
{
    public class FileValidityCheck : IUpdatePrerequisiteCheck
    {
        private readonly IFileSystem fileSystem;
        private readonly IFileVerifier fileVerifier;
        private readonly ILogger<FileValidityCheck> logger;
        private readonly IZipFile zipFile;

        public FileValidityCheck(
            IFileSystem fileSystem,
            IZipFile zipFile,
            IFileVerifier fileVerifier,
            ILogger<FileValidityCheck> logger)
        {
            this.fileSystem = fileSystem;
            this.zipFile = zipFile;
            this.logger = logger;
            this.fileVerifier = fileVerifier;
        }

        public async Task<Result> CheckPrerequisite(UpdateInfo newVersion)
        {
            var fileVerificationResult = await fileVerifier.VerifyChecksum(newVersion.Source, newVersion.Verification.Hash, newVersion.Verification.FileSize);
            // A failed verification and a false verdict are treated alike: both reject the package
            // before anything is extracted.
            if (fileVerificationResult.IsFailed || !fileVerificationResult.Value)
            {
                return Result.Fail($"The hash of '{newVersion.Source}' did not correspond with the expected hash.");
            }

            // A random file name under the temp path gives each call its own extraction directory.
            var tempPath = fileSystem.Path.Join(fileSystem.Path.GetTempPath(), fileSystem.Path.GetRandomFileName());

            try
            {
                zipFile.Extract(newVersion.Source, tempPath);
                // The product name is the archive name up to its first underscore. For example,
                // "Hub_1.2.zip" gives "Hub", which then matches "Hub*.msi".
                var productname = fileSystem.Path.GetFileName(newVersion.Source).Split('_')[0];
                var files = fileSystem.Directory.GetFiles(tempPath, productname + "*.msi");
                if (files is not { Length: > 0 })
                {
                    logger.LogWarning("Improper zip, no msi installer file found.");
                    return Result.Fail("Improper auto-update.zip, no msi installer file found.");
                }

                // Each installer is checked against InstallerHash and its size; .Result blocks on
                // each verification in turn.
                var fileExistenceResults = files.Select(file => fileVerifier.VerifyChecksum(file, newVersion.InstallerHash.Value, newVersion.InstallerHash.FileSize).Result);
                // Any stops at the first installer whose verdict is false, so installers after it
                // are not verified.
                return fileExistenceResults.Any(result => !result.Value) ? Result.Fail("There is an invalid checksum inside the MSI.") : Result.Ok();
            }
            finally
            {
                logger.LogTrace("Deleting temporary directory...");
                // Recursive deletion removes the extracted installers along with the folder.
                fileSystem.Directory.Delete(tempPath, true);
                logger.LogDebug("Deleted temporary directory");
            }
        }
    }
}
