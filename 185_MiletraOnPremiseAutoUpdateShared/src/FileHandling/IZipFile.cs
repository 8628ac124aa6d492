/*
 * Declares zipping a directory, extracting an archive, and zipping selected files; only the last
 * reports failure as a Result.
 */
using System.Collections.Generic;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Shared.FileHandling
{
    public interface IZipFile
    {
        void Zip(string sourceDirectoryName, string destinationArchiveFileName);
        void Extract(string sourceArchiveFileName, string destinationDirectoryName);
        Result ZipFiles(IEnumerable<string> filePaths, string destinationDirectoryName);

    }
}
