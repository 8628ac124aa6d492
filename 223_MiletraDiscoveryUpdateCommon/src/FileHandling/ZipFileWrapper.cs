/*
 * Thin archive wrapper that zips a directory or a list of files, reporting failures as results,
 * and extracts archives, where exceptions propagate to the caller. Extraction always overwrites
 * existing files. On macOS it goes through a UTF-8 encoding that transforms entry names, and it
 * can delete target files first.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.IO.Compression;
using System.Runtime.InteropServices;
using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.FileHandling;

[ExcludeFromCodeCoverage(Justification = "Wrapper around the ZipFile class.")]
public class ZipFileWrapper : IZipFile
{
    private readonly IFileSystem _fileSystem;

    public ZipFileWrapper(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    /// <inheritdoc />
    public Result Zip(string sourceDirectoryName, string destinationArchiveFileName)
    {
        try
        {
            // ZipFile.CreateFromDirectory throws when the destination already exists, so any
            // earlier archive is removed first.
            _fileSystem.File.Delete(destinationArchiveFileName);
            ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName, CompressionLevel.Fastest, false);
            return Result.Ok();
        }
        catch (Exception e)
        {
            return Result.Fail(e.Message);
        }
    }

    /// <inheritdoc />
    public void Extract(string sourceArchiveFileName, string destinationDirectoryName, bool deleteBeforeOverwrite = false)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            ExtractUsingUtf8(sourceArchiveFileName, destinationDirectoryName, deleteBeforeOverwrite);
            return;
        }

        // On other platforms deleteBeforeOverwrite is ignored.
        ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName, overwriteFiles: true);
    }

    /// <inheritdoc />
    public Result ZipFiles(IEnumerable<string> filePaths, string destinationArchiveFileName)
    {
        try
        {
            _fileSystem.File.Delete(destinationArchiveFileName);
            using var zipStream = _fileSystem.FileStream.New(destinationArchiveFileName, FileMode.Create);
            // The archive is declared after the stream, so it is disposed first and writes its
            // central directory before the stream closes.
            using var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, leaveOpen: true);
            foreach (string file in filePaths)
            {
                // Entry names are relative to the process's current directory. With current
                // directory /opt/app, /opt/app/logs/a.txt becomes logs/a.txt, and a file outside
                // it gets a name starting with ../.
                archive.CreateEntryFromFile(file, Path.GetRelativePath(Directory.GetCurrentDirectory(), file));
            }

            return Result.Ok();
        }
        catch (Exception e)
        {
            return Result.Fail(e.Message);
        }
    }

    /// <summary>
    /// Excludes overwriting the existing check as it's a Mac-only scenario
    /// </summary>
    private static void ExtractUsingUtf8(string sourceArchiveFileName, string destinationDirectoryName, bool deleteBeforeOverwrite)
    {
        if (deleteBeforeOverwrite)
        {
            using var archive = ZipFile.OpenRead(sourceArchiveFileName);
            foreach (var entry in archive.Entries)
            {
                // Each entry's path is resolved under the destination so an existing file there
                // can be deleted before extraction. This uses System.IO directly rather than the
                // injected file system.
                var filePath = Path.GetFullPath(Path.Combine(destinationDirectoryName, entry.FullName));
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        }

        ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName, new TransformingUtf8Encoding(), overwriteFiles: true);
    }
}
