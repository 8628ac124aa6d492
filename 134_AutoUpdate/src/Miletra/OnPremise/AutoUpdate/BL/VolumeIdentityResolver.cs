/*
 * Resolves which volume holds a file system path and lists the keys of the local volumes, calling
 * kernel32 through P/Invoke. Resolve first walks up to the nearest existing directory. It then
 * asks Windows for that directory's mount point, volume name and free space, in that order. If any
 * of the three calls fails, it builds a key from the path root and reads free space through
 * TryReadFreeBytes, which can fall back to DriveInfo. GetLocalVolumeKeys enumerates volumes with a
 * search handle that a finally block closes. Both resolved and enumerated volume names pass
 * through VolumeIdentity.NormalizeKey, so they share one form.
 */
using System.Runtime.InteropServices;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Microsoft.Extensions.Logging;
using System.IO.Abstractions;

namespace Miletra.OnPremise.AutoUpdate.BL;

public class VolumeIdentityResolver(IFileSystem fileSystem, ILogger<VolumeIdentityResolver> logger) : IVolumeIdentityResolver
{
    /// <summary>
    /// Size, in chars, of every output buffer handed to the Win32 calls below.
    /// </summary>
    private const int MAX_PATH = 260;
    private const int ERROR_NO_MORE_FILES = 18;

    /// <summary>
    /// FindFirstVolumeW returns this handle value when it cannot start a search.
    /// </summary>
    private static readonly IntPtr INVALID_HANDLE_VALUE = new(-1);

    public VolumeIdentity Resolve(string path)
    {
        string fullPath = fileSystem.Path.GetFullPath(path);
        // The volume calls need a path that exists, so a folder not yet created, such as
        // C:\app\new\sub, is resolved through C:\app if that exists.
        string existingPath = ClosestExistingPath(fullPath);

        // These short-circuit in order: the second and third calls need the mount point from the
        // first, and the first false result leads to the fallback below.
        if (GetVolumePathName(existingPath, out string mountPoint) &&
            GetVolumeNameForVolumeMountPoint(mountPoint, out string volumeName) &&
            GetDiskFreeSpace(mountPoint, out long freeBytes))
        {
            return new VolumeIdentity
            {
                Key = VolumeIdentity.NormalizeKey(volumeName),
                DisplayName = mountPoint,
                AvailableFreeBytes = freeBytes
            };
        }

        // If GetPathRoot returns null, the full path itself serves as the root.
        string? root = fileSystem.Path.GetPathRoot(fullPath) ?? fullPath;
        logger.LogDebug("Could not resolve the volume of {Path} (error {Error}); checking {Root} on its own.", path, Marshal.GetLastWin32Error(), root);

        // The fallback result still carries free space; it is zero when unreadable, and
        // DisplayName says so.
        bool freeBytesRead = TryReadFreeBytes(root, out long rootFreeBytes);

        return new VolumeIdentity
        {
            Key = VolumeIdentity.UnresolvedKey(root),
            DisplayName = freeBytesRead ? root : root + " (free space could not be read)",
            AvailableFreeBytes = rootFreeBytes
        };
    }

    private bool TryReadFreeBytes(string root, out long freeBytes)
    {
        if (GetDiskFreeSpace(root, out freeBytes))
        {
            return true;
        }

        // The Win32 code is captured before the DriveInfo attempt, so the warning logs the error
        // from GetDiskFreeSpaceEx.
        int win32Error = Marshal.GetLastWin32Error();

        try
        {
            freeBytes = fileSystem.DriveInfo.New(root).AvailableFreeSpace;
            return true;
        }
        //a drives root or drive information couldn't be determined for the drive
        catch (Exception ex) when (ex is ArgumentException or IOException or UnauthorizedAccessException)
        {
            logger.LogWarning(ex, "Could not read the free space of {Root} (error {Error}).", root, win32Error);
            // Only the three listed exception types are caught; the out value must still be
            // assigned before returning false.
            freeBytes = 0;
            return false;
        }
    }

    public IReadOnlySet<string> GetLocalVolumeKeys()
    {
        // Case-insensitive, so names differing only in case collapse into one entry.
        var keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var volumeName = new char[MAX_PATH];

        // The same buffer receives the first name here and each following name in the loop.
        IntPtr search = FindFirstVolumeW(volumeName, volumeName.Length);
        if (search == INVALID_HANDLE_VALUE)
        {
            logger.LogWarning("Could not enumerate the local volumes (error {Error}).", Marshal.GetLastWin32Error());
            // A failed start yields an empty set rather than an exception.
            return keys;
        }

        try
        {
            do
            {
                // The do loop stores the name FindFirstVolumeW wrote before asking for the next.
                keys.Add(VolumeIdentity.NormalizeKey(ToString(volumeName)));
            }
            while (FindNextVolumeW(search, volumeName, volumeName.Length));

            int lastError = Marshal.GetLastWin32Error();
            //ERROR_NO_MORE_FILES just marks the end of the enumeration; anything else means it stopped early and the set is partial
            if (lastError != ERROR_NO_MORE_FILES)
            {
                logger.LogWarning("Enumerating the local volumes stopped early (error {Error}); found {Count}.", lastError, keys.Count);
            }
        }
        finally
        {
            // Runs even if NormalizeKey throws, so the search handle is always released.
            FindVolumeClose(search);
        }

        return keys;
    }

    //Closest existing ancestor of path.
    private string ClosestExistingPath(string path)
    {
        string? current = path;
        while (current != null && !fileSystem.Directory.Exists(current))
        {
            current = fileSystem.Path.GetDirectoryName(current);
        }

        // When no ancestor exists, for example on a missing drive, the original path is returned
        // and the Win32 calls decide the outcome.
        return current ?? path;
    }

    private static bool GetVolumePathName(string path, out string mountPoint)
    {
        var buffer = new char[MAX_PATH];
        bool succeeded = GetVolumePathName(path, buffer, buffer.Length);
        mountPoint = succeeded ? ToString(buffer) : string.Empty;
        return succeeded;
    }

    private static bool GetVolumeNameForVolumeMountPoint(string mountPoint, out string volumeName)
    {
        var buffer = new char[MAX_PATH];
        bool succeeded = GetVolumeNameForVolumeMountPoint(VolumeIdentity.NormalizeKey(mountPoint), buffer, buffer.Length);
        volumeName = succeeded ? ToString(buffer) : string.Empty;
        return succeeded;
    }

    private static bool GetDiskFreeSpace(string path, out long freeBytes)
    {
        bool succeeded = GetDiskFreeSpaceEx(VolumeIdentity.NormalizeKey(path), out ulong availableBytes, out _, out _);
        // The unsigned count is clamped to long.MaxValue, so the cast never yields a negative
        // number; a failed call gives 0.
        freeBytes = succeeded ? (long)Math.Min(availableBytes, (ulong)long.MaxValue) : 0L;
        return succeeded;
    }

    private static string ToString(char[] buffer)
    {
        // Output is NUL-terminated; text ends at the first NUL, or spans the whole buffer if none
        // is found.
        int end = Array.IndexOf(buffer, '\0');
        return new string(buffer, 0, end < 0 ? buffer.Length : end);
    }

    //-- Win32 ------------------------------------------------------------

    [DllImport("kernel32.dll", EntryPoint = "GetVolumePathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool GetVolumePathName(string lpszFileName, [Out][MarshalAs(UnmanagedType.LPArray)] char[] volumePathName, int volumePathNameLength);

    /// <summary>
    /// SetLastError on each import lets Marshal.GetLastWin32Error return the failure code that the
    /// log messages report.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetVolumeNameForVolumeMountPointW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool GetVolumeNameForVolumeMountPoint(string lpszVolumeMountPoint, [Out][MarshalAs(UnmanagedType.LPArray)] char[] volumeName, int volumeNameLength);

    [DllImport("kernel32.dll", EntryPoint = "GetDiskFreeSpaceExW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

    [DllImport("kernel32.dll", EntryPoint = "FindFirstVolumeW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr FindFirstVolumeW([Out][MarshalAs(UnmanagedType.LPArray)] char[] volumeName, int volumeNameLength);

    [DllImport("kernel32.dll", EntryPoint = "FindNextVolumeW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool FindNextVolumeW(IntPtr volumeSearchHandle, [Out][MarshalAs(UnmanagedType.LPArray)] char[] volumeName, int volumeNameLength);

    /// <summary>
    /// No CharSet is needed here because the call takes only a handle.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "FindVolumeClose", SetLastError = true)]
    private static extern bool FindVolumeClose(IntPtr volumeSearchHandle);
}
