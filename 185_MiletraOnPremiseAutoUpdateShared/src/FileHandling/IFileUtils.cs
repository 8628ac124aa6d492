/*
 * Declares file-system operations for deleting, copying and restoring directory trees, skipping
 * listed folders and, optionally, files by name suffix.
 */
using System.Collections.Generic;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Shared.FileHandling
{
    public interface IFileUtils
    {
        void TryDeleteDirectory(string targetDirectory, bool recursive);
        /// <summary>
        /// Returns a Result, unlike the void deletes; the suffix list may be left null.
        /// </summary>
        Result DeleteDirectory(string targetDirectory, string rootDirectory, List<string> excludedRollbackFolders, List<string>? excludeFilesThatEndWith = null);
        void TryDeleteFile(string path);
        void CopyDirectoryRecursively(string sourceDir, string destinationDir, List<string> excludedFolders, List<string>? excludeFilesThatEndWith = null);
        Result RestoreDirectoryRecursively(string sourceDir, string destinationDir, List<string> excludedFolders);
    }
}
