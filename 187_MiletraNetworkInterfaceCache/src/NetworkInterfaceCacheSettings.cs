namespace Miletra.NetworkInterfaceCache;

/// <summary>
///     Settings for the NetworkInterfaceService.
/// </summary>
/// <param name="WriteLockTimeout">
///     The timeout in milliseconds for the write lock.
/// </param>
/// <param name="ReadLockTimeout">
///     The timeout in milliseconds for the read lock.
/// </param>
public record NetworkInterfaceCacheSettings(
    int WriteLockTimeout = 1000,
    int ReadLockTimeout = 1000)
{
    /// <summary>
    /// Same values as the parameter defaults; Setup registers this instance when no settings are
    /// passed. Both timeouts are in milliseconds.
    /// </summary>
    public static readonly NetworkInterfaceCacheSettings Default =
        new(1000, 1000);
}
