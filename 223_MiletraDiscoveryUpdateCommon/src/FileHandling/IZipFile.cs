using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.FileHandling
{
    /// <summary>
    /// The same abstraction is used for backup and for applying updates, which keeps it replaceable
    /// in tests.
    /// </summary>
    public interface IZipFile
    {
        /// <summary>
        /// Packs a directory into an archive.
        /// </summary>
        /// <param name="sourceDirectoryName">Source directory to be packed.</param>
        /// <param name="destinationArchiveFileName">Destination directory for archive file.</param>
        /// <returns></returns>
        Result Zip(string sourceDirectoryName, string destinationArchiveFileName);

        /// <summary>
        /// Extracts an archive into a directory, optionally target directory will be cleared first.
        /// </summary>
        /// <param name="sourceArchiveFileName">Source archive file to extract.</param>
        /// <param name="destinationDirectoryName">Destination directory.</param>
        /// <param name="deleteBeforeOverwrite">Optionally deletes all files in target directory before extracting.</param>
        void Extract(string sourceArchiveFileName, string destinationDirectoryName, bool deleteBeforeOverwrite = false);

        /// <summary>
        /// Packs multiple files into an archive.
        /// </summary>
        /// <param name="filePaths">Filepaths to add to the archive.</param>
        /// <param name="destinationArchiveFileName">Destination directory for archive file.</param>
        /// <returns></returns>
        Result ZipFiles(IEnumerable<string> filePaths, string destinationArchiveFileName);
    }
}
