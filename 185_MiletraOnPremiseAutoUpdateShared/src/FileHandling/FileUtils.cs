/*
 * Copies, restores and deletes directory trees through the injected IFileSystem, skipping reparse
 * points such as symlinks and junctions on both the source and the target side. Plain copy and
 * restore share CopyDirectoryCore. Without a RestoreProgress, the first copy error throws. With
 * one, files locked by another process are retried in timed rounds, and other failures are
 * collected so the rest of the tree is still restored. Deletion walks the tree children-first,
 * skips excluded folders and file suffixes, and renames undeletable files with a ".delete" suffix
 * that later runs clean up. Excluded folders are matched as absolute paths without a trailing
 * separator, ignoring case.
 */
using Microsoft.Extensions.Logging;
using System.IO.Abstractions;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Shared.FileHandling;

/// <summary>
/// Implementation for the <see cref="IFileUtils"/> interface.
/// </summary>
public class FileUtils(IFileSystem fileSystem, ILogger<FileUtils> logger) : IFileUtils
{
    /// <summary>
    /// Files ending in this suffix, in any letter case, are treated as leftovers and deleted at the
    /// start of each directory pass in DeleteDirectoryCore.
    /// </summary>
    private const string DeleteMarkerExtension = ".delete";
    /// <summary>
    /// Counts the first pass as an attempt, so a locked file gets the initial try plus two retries,
    /// with LockedFileRetryDelay before each retry.
    /// </summary>
    private const int LockedFileCopyAttempts = 3;

    // Windows error codes used to detect files that are still in use by another process.
    // https://learn.microsoft.com/en-us/windows/win32/debug/system-error-codes--0-499-
    private const int ErrorSharingViolation = 32;
    private const int ErrorLockViolation = 33;
    private const int ErrorUserMappedFile = 1224;

    // Lets tests lower the retry delay.
    internal TimeSpan LockedFileRetryDelay { get; init; } = TimeSpan.FromSeconds(1);

    /// <summary>
    /// State for a single restore run. FilesInUse holds locked files waiting for another attempt,
    /// each with its latest exception. Errors holds failures that will not be retried.
    /// </summary>
    private sealed class RestoreProgress
    {
        public List<(IFileInfo File, string TargetPath, IOException Exception)> FilesInUse { get; } = [];
        public List<IError> Errors { get; } = [];
    }

    public void CopyDirectoryRecursively(string sourceDir, string destinationDir, List<string> excludedFolders,
        List<string>? excludeFilesThatEndWith = null)
    {
        // Passing no RestoreProgress makes any exception from a file copy propagate, which stops
        // the walk partway through the tree.
        CopyDirectoryCore(sourceDir, destinationDir, ToExcludedPathSet(excludedFolders),
            excludeFilesThatEndWith ?? [], restoreProgress: null);
    }

    /// <summary>
    /// Restores a previously backed-up directory. Files that are in use by another process are
    /// retried a few times before the restore fails, instead of failing on the first attempt and
    /// leaving a partially restored installation behind.
    /// </summary>
    public Result RestoreDirectoryRecursively(string sourceDir, string destinationDir, List<string> excludedFolders)
    {
        var progress = new RestoreProgress();
        CopyDirectoryCore(sourceDir, destinationDir, ToExcludedPathSet(excludedFolders), [], progress);

        // The loop starts at 2 because the pass above was attempt 1, and it ends early once a
        // round leaves nothing locked. Example: a file locked for 1.5 s fails at t=0 and again at
        // about t=1 s, then copies at about t=2 s, the third and last attempt.
        for (var attempt = 2; attempt <= LockedFileCopyAttempts && progress.FilesInUse.Count > 0; attempt++)
        {
            Thread.Sleep(LockedFileRetryDelay);
            // The list is copied and cleared first because TryCopyFile adds still-locked files
            // back to the same list, and adding to a list while iterating it would throw.
            var filesInUse = progress.FilesInUse.ToList();
            progress.FilesInUse.Clear();
            foreach (var (file, targetPath, _) in filesInUse)
            {
                TryCopyFile(file, targetPath, progress);
            }
        }

        // Give up on whatever is still in use, but keep restoring the rest.
        foreach (var (_, targetPath, exception) in progress.FilesInUse)
        {
            // Each file still locked after the last attempt becomes an error carrying its most
            // recent exception.
            logger.LogWarning(exception, "Could not restore file {@file}, it is still in use.",
                targetPath);
            progress.Errors.Add(
                new Error($"Unable to restore file '{targetPath}'.").CausedBy(exception));
        }

        // Every file has been attempted by now. The result fails if any single file failed and
        // lists all collected errors.
        return progress.Errors.Count > 0 ? Result.Fail(progress.Errors) : Result.Ok();
    }

    /// <summary>
    /// Copies this directory's files first, then recurses into each subdirectory. A missing source
    /// throws DirectoryNotFoundException. A source that is itself a reparse point is skipped whole,
    /// so links are never followed into other trees.
    /// </summary>
    private void CopyDirectoryCore(string sourceDir, string destinationDir, HashSet<string> excludedPaths,
        List<string> excludeFilesThatEndWith, RestoreProgress? restoreProgress)
    {
        var dir = fileSystem.DirectoryInfo.New(sourceDir);
        if (!dir.Exists)
        {
            throw new DirectoryNotFoundException($"Source directory not found: {dir.FullName}");
        }

        if (dir.Attributes.HasFlag(FileAttributes.ReparsePoint))
        {
            logger.LogWarning("Skipping potential reparse point directory {@dir}.", dir.FullName);
            return;
        }

        var dirs = dir.GetDirectories();

        // Ensure target dir exists
        fileSystem.Directory.CreateDirectory(destinationDir);

        // Copy all files
        foreach (var file in dir.GetFiles())
        {
            // The suffix filter applies only to file names, never to directories. An empty list
            // excludes nothing.
            if (HasExcludedSuffix(file.Name, excludeFilesThatEndWith))
            {
                continue;
            }

            if (file.Attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                logger.LogWarning("Skipping potential reparse point file {@file}.", file.FullName);
                continue;
            }

            var targetFilePath = fileSystem.Path.Combine(destinationDir, file.Name);
            var targetFile = fileSystem.FileInfo.New(targetFilePath);
            // An existing target that is a link is not written through, so a copy cannot land
            // outside the destination tree by way of a symlink already there.
            if (targetFile.Exists && targetFile.Attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                logger.LogWarning("Skipping copy onto reparse point file {@file}.", targetFilePath);
                continue;
            }

            // No progress means a plain copy that throws on error. Otherwise, locked and
            // access-denied files are recorded and the walk goes on.
            if (restoreProgress == null)
            {
                CopyFile(file, targetFilePath);
            }
            else
            {
                TryCopyFile(file, targetFilePath, restoreProgress);
            }
        }

        // Recursively copy subdirectories
        foreach (var subDir in dirs)
        {
            if (subDir.Attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                logger.LogWarning("Skipping potential reparse point subdirectory {@subDir}.", subDir.FullName);
                continue;
            }

            var targetSubDirPath = fileSystem.Path.Combine(destinationDir, subDir.Name);
            // Both the source path and the target path are checked, so an exclusion can name a
            // folder in either tree. Example: when restoring a backup into C:\App, excluding
            // C:\App\Logs skips the backup's Logs folder, even though its source path lies inside
            // the backup.
            if (IsExcluded(subDir.FullName, excludedPaths) || IsExcluded(targetSubDirPath, excludedPaths))
            {
                logger.LogDebug("Skipping excluded directory {@subDir}.", subDir.FullName);
                continue;
            }

            var targetSubDir = fileSystem.DirectoryInfo.New(targetSubDirPath);
            if (targetSubDir.Exists && targetSubDir.Attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                logger.LogWarning("Skipping copy into reparse point directory {@dir}.", targetSubDirPath);
                continue;
            }

            CopyDirectoryCore(subDir.FullName, targetSubDirPath, excludedPaths, excludeFilesThatEndWith,
                restoreProgress);
        }
    }

    /// <summary>
    /// An existing target file is overwritten. Any exception from the copy propagates to the
    /// caller.
    /// </summary>
    private void CopyFile(IFileInfo file, string targetFilePath)
    {
        var copiedFile = file.CopyTo(targetFilePath, true);
        // Check if we're on Windows and preserve permissions
        if (OperatingSystem.IsWindows())
        {
            PreserveFilePermissions(file, copiedFile);
        }
    }

    /// <summary>
    /// Copies a file, but registers it for a retry when it is still in use by another process.
    /// </summary>
    private void TryCopyFile(IFileInfo file, string targetFilePath, RestoreProgress progress)
    {
        // Only IOExceptions with a sharing, lock or user-mapped-file code are deferred, and only
        // access-denied errors are recorded. Any other exception propagates and ends the restore.
        try
        {
            CopyFile(file, targetFilePath);
        }
        catch (IOException exception) when (IsFileInUse(exception))
        {
            progress.FilesInUse.Add((file, targetFilePath, exception));
        }
        catch (UnauthorizedAccessException exception)
        {
            // A read-only file for example. A retry will not help, so restore the rest and report this.
            logger.LogWarning(exception, "Could not restore file {@file}, access is denied.",
                targetFilePath);
            progress.Errors.Add(
                new Error($"Unable to restore file '{targetFilePath}'.").CausedBy(exception));
        }
    }

    private static bool IsFileInUse(IOException exception)
    {
        // An HResult built from a Win32 error keeps that code in its low 16 bits, so the mask
        // removes the severity and facility bits and leaves, for example, 32 for a sharing
        // violation.
        var errorCode = exception.HResult & 0xFFFF;
        return errorCode is ErrorSharingViolation or ErrorLockViolation or ErrorUserMappedFile;
    }

    /// <summary>
    /// Uses System.IO.FileInfo on the real disk paths rather than the injected IFileSystem. Every
    /// failure is logged and swallowed, so the file stays copied even when its permissions are not.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private void PreserveFilePermissions(IFileInfo file, IFileInfo copiedFile)
    {
        try
        {
            var sourceFileSystemFileInfo = new FileInfo(file.FullName);
            var targetFileSystemFileInfo = new FileInfo(copiedFile.FullName);
            var sourceAcl = sourceFileSystemFileInfo.GetAccessControl();
            // Prevent target directory from inheriting permissions from parent
            sourceAcl.SetAccessRuleProtection(true, true); // First param blocks inheritance, second param keeps existing rules
            targetFileSystemFileInfo.SetAccessControl(sourceAcl);
            // Attributes are copied as well, so a read-only source gives a read-only copy; a later
            // restore that overwrites it then fails with access denied.
            targetFileSystemFileInfo.Attributes = file.Attributes;
        }
        catch (ArgumentException argEx)
        {
            // Cannot apply ACL on virtual file system.
            logger.LogWarning(argEx,
                "Could not preserve file permissions for {file}. The file was copied but permissions were not preserved.",
                copiedFile.FullName);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex,
                "Unexpected error preserving file permissions for {file}. The file was copied but permissions were not preserved.",
                copiedFile.FullName);
        }
    }

    /// <summary>
    /// Deletes the target directory if it is not a reparse point (like a symlink/junction).
    /// </summary>
    /// <param name="targetDirectory">The directory to be deleted.</param>
    /// <param name="recursive">Whether to delete sub-directories.</param>
    public void TryDeleteDirectory(string targetDirectory, bool recursive)
    {
        // A reparse-point directory is left in place without an error. A path that does not exist
        // makes this lookup throw.
        var attributes = File.GetAttributes(targetDirectory);
        if (attributes.HasFlag(FileAttributes.ReparsePoint))
        {
            logger.LogWarning("Skipping delete for reparse point directory {@dir}.", targetDirectory);
            return;
        }

        fileSystem.Directory.Delete(targetDirectory, recursive);
    }

    /// <summary>
    /// The root is normalized once up front so that every level can recognise it. The root is
    /// emptied but never removed itself.
    /// </summary>
    public Result DeleteDirectory(string targetDirectory, string rootDirectory, List<string> excludedRollbackFolders,
        List<string>? excludeFilesThatEndWith = null)
    {
        return DeleteDirectoryCore(
            targetDirectory,
            NormalizePath(rootDirectory),
            ToExcludedPathSet(excludedRollbackFolders),
            excludeFilesThatEndWith ?? []);
    }

    /// <summary>
    /// Clears children before the directory itself, so a directory emptied by the recursion can be
    /// removed in the same pass. A reparse-point directory counts as success and is left untouched.
    /// </summary>
    private Result DeleteDirectoryCore(string targetDirectory, string normalizedRootDirectory,
        HashSet<string> excludedPaths, List<string> excludeFilesThatEndWith)
    {
        var dir = fileSystem.DirectoryInfo.New(targetDirectory);
        if (dir.Attributes.HasFlag(FileAttributes.ReparsePoint))
        {
            logger.LogWarning("Skipping delete for reparse point directory {@dir}.", targetDirectory);
            return Result.Ok();
        }

        var errors = new List<IError>();
        var subDirs = dir.GetDirectories();
        foreach (var subDir in subDirs)
        {
            // Only the directory's own full path is checked here, unlike the copy, which also
            // checks the target path.
            if (IsExcluded(subDir.FullName, excludedPaths))
            {
                logger.LogDebug("Skipping excluded directory {@directory}.", subDir.FullName);
                continue;
            }

            var subDirResult = DeleteDirectoryCore(subDir.FullName, normalizedRootDirectory,
                excludedPaths, excludeFilesThatEndWith);
            // A failing subdirectory does not stop its siblings; its errors are added to this
            // level's result.
            errors.AddRange(subDirResult.Errors);
        }

        var files = dir.GetFiles();

        // Some delete markers from our backup/restore might remain. Delete them.
        foreach (var deleteMarker in files.Where(IsDeleteMarker))
        {
            // Leftover markers are removed regardless of the suffix filter. A marker that still
            // cannot be deleted is only logged and never fails the result.
            TryDeleteRenamedFile(deleteMarker);
        }

        foreach (var file in files.Where(x => !IsDeleteMarker(x)))
        {
            if (HasExcludedSuffix(file.Name, excludeFilesThatEndWith))
            {
                continue;
            }

            if (file.Attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                logger.LogWarning("Skipping potential reparse point file {@file}.", file.FullName);
                continue;
            }
            // A file that cannot be deleted but can be renamed still counts as success. An error
            // is recorded only when both steps fail.
            var deleteFileOrRenameResult = TryDeleteFileOrRename(file);
            errors.AddRange(deleteFileOrRenameResult.Errors);
        }

        // A failure keeps this directory. Because errors bubble upward, every ancestor is kept as
        // well.
        if (errors.Count > 0)
        {
            return Result.Fail(errors);
        }

        // Example: a root of "C:\App\" normalizes to "C:\App", and "c:\app" also matches it, so
        // the root is never deleted.
        if (string.Equals(NormalizePath(dir.FullName), normalizedRootDirectory, StringComparison.OrdinalIgnoreCase))
        {
            return Result.Ok();
        }

        // Anything left here, such as excluded files or renamed files, keeps the directory.
        if (dir.EnumerateFileSystemInfos().Any())
        {
            // There are still files and dirs in this dir, don't delete it since we could have excluded files that still live here
            logger.LogDebug("Directory {@directory} is not empty, keeping it.", dir.FullName);
            return Result.Ok();
        }

        try
        {
            // A non-recursive delete, so it fails rather than removing anything that appeared
            // since the emptiness check.
            dir.Delete();
            logger.LogDebug("Deleted directory {@directory}.", dir.FullName);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // Best-effort cleanup: a directory we cannot remove is still excluded from the update, so this is harmless.
            logger.LogWarning(ex, "Could not delete empty directory {@directory}, keeping it.", dir.FullName);
        }

        return Result.Ok();
    }

    private static bool IsDeleteMarker(IFileInfo fileInfo)
    {
        // Example: "app.dll.delete" and "APP.DLL.DELETE" both match.
        return fileInfo.Name.EndsWith(DeleteMarkerExtension, StringComparison.OrdinalIgnoreCase);
    }

    private static bool HasExcludedSuffix(string fileName, List<string> excludeFilesThatEndWith)
    {
        return excludeFilesThatEndWith.Any(x => fileName.EndsWith(x, StringComparison.OrdinalIgnoreCase));
    }

    private void TryDeleteRenamedFile(IFileInfo fileInfo)
    {
        if (fileInfo.Attributes.HasFlag(FileAttributes.ReparsePoint))
        {
            logger.LogWarning("Skipping potential reparse point file {@file}.", fileInfo.FullName);
            return;
        }

        try
        {
            fileInfo.Delete();
            logger.LogDebug("Deleted file {@file}.", fileInfo.FullName);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // Best-effort cleanup: the file may still be in use and will be removed on the next rollback run.
            logger.LogWarning(ex, "Could not delete renamed file {@file}, it is probably still in use.",
                fileInfo.FullName);
        }
    }

    private HashSet<string> ToExcludedPathSet(IEnumerable<string> paths)
    {
        // Blank entries are dropped. The rest are made absolute and trimmed so that lookups can
        // compare whole paths, ignoring case.
        return paths.Where(x => !string.IsNullOrWhiteSpace(x))
            .Select(NormalizePath)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    private bool IsExcluded(string path, HashSet<string> excludedPaths)
    {
        // When nothing is excluded, this returns before normalizing the path.
        return excludedPaths.Count > 0 &&
               excludedPaths.Contains(NormalizePath(path));
    }

    private string NormalizePath(string path)
    {
        // Relative paths resolve against the process's current directory. A trailing separator is
        // removed except on a root such as "C:\".
        return fileSystem.Path.TrimEndingDirectorySeparator(fileSystem.Path.GetFullPath(path));
    }

    /// <inheritdoc />
    public void TryDeleteFile(string path)
    {
        // A missing file returns quietly and a reparse point is skipped. Any other failure is
        // logged and rethrown.
        try
        {
            if (!fileSystem.File.Exists(path))
            {
                return;
            }

            var attributes = fileSystem.File.GetAttributes(path);
            if (attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                logger.LogWarning("Skipping delete for reparse point file {@file}.", path);
                return;
            }

            fileSystem.File.Delete(path);
            logger.LogInformation("File {@path} deleted.", path);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error deleting file {@path}", path);
            throw;
        }
    }

    private Result TryDeleteFileOrRename(IFileInfo fileInfo)
    {
        try
        {
            // A reparse-point file is left in place and reported as success, so neither the delete
            // nor the rename is tried.
            if (fileInfo.Attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                logger.LogWarning("Skipping potential reparse point file {@file}.", fileInfo.FullName);
                return Result.Ok();
            }
            fileInfo.Delete();
            logger.LogDebug("Deleted file {@file}.", fileInfo.FullName);
            return Result.Ok();
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Could not delete file {@file}, renaming it.", fileInfo.FullName);
        }

        try
        {
            var filePath = fileInfo.FullName;
            // Example: "app.dll" becomes "app.dll.delete". If that name is taken, it becomes
            // "app.dll.", then 32 hex digits, then ".delete".
            var newPath = filePath + DeleteMarkerExtension;
            if (fileSystem.File.Exists(newPath))
            {
                // It can happen that we already renamed this file in a previous rollback. Generate a new name.
                newPath = $"{filePath}.{Guid.NewGuid():N}{DeleteMarkerExtension}";
            }

            fileInfo.MoveTo(newPath);
            logger.LogDebug("Could not delete, but renamed file {@file} to {@renamedFile}.", filePath, newPath);
            // return success because the rename is best effort, the file is excluded and will not be updated.
            return Result.Ok();
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Could not rename file {@file}.", fileInfo.FullName);
        }

        // Reached only when both the delete and the rename threw.
        return Result.Fail($"Unable to delete or rename file '{fileInfo.FullName}'.");
    }
}
