using System.Runtime.Versioning;
using Miletra.NetworkNamespace;

namespace Miletra.Networking;

/// <summary>
/// Runs a socket-creating function inside a Linux network namespace (through 002's NetworkNamespaceHelper).
/// </summary>
internal static class NetworkNamespaceService
{
    [SupportedOSPlatform("Linux")]
    public static T ExecuteInNamespace<T>(Func<T> action, string networkNamespace)
        => NetworkNamespaceHelper.ExecuteInNamespace(action, networkNamespace);
}
