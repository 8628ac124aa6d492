/*
 * Wraps System.IO.Compression. Zip and Extract call the static ZipFile methods directly on the
 * given paths, while ZipFiles creates its archive file through the injected IFileSystem and adds
 * each listed file under its bare name.
 */
using System.IO.Abstractions;
using System.IO.Compression;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Shared.FileHandling;

/// <summary>
/// Wraps the <see cref="System.IO.Compression.ZipFile"/>
/// </summary>
public class ZipFileWrapper : IZipFile
{
    private readonly IFileSystem _fileSystem;

    public ZipFileWrapper(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public void Zip(string sourceDirectoryName, string destinationArchiveFileName)
    {
        // The archive holds the directory's contents at its top level, without the directory's
        // name as a prefix.
        ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName, CompressionLevel.Fastest,
            includeBaseDirectory: false);
    }

    public void Extract(string sourceArchiveFileName, string destinationDirectoryName)
    {
        // Files already in the destination are overwritten by entries with the same name.
        ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName, overwriteFiles: true);
    }

    public Result ZipFiles(IEnumerable<string> filePaths, string destinationDirectoryName)
    {
        try
        {
            using var zipStream = _fileSystem.FileStream.New(destinationDirectoryName, FileMode.Create);
            // The archive is disposed before the stream because it was declared later, so the
            // archive finishes writing while the stream is still open.
            using var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, leaveOpen: true);

            foreach (var filePath in filePaths)
            {
                // Folder paths are dropped, so two inputs with the same file name produce two
                // entries with the same name.
                archive.CreateEntryFromFile(filePath, _fileSystem.Path.GetFileName(filePath));
            }

            return Result.Ok();
        }
        catch (Exception ex)
        {
            return Result.Fail(ex.Message);
        }
    }
}
