using System.Runtime.Versioning;
namespace Miletra.NetworkNamespace;
/// <summary>
/// Defines a service for executing actions within a specific network namespace if needed.
/// </summary>
public interface INetworkNamespaceService
{
    /// <summary>
    /// Executes the specified action within the given network namespace if the namespace is not empty.
    /// If the provided network namespace is null or empty, the action is executed directly without namespace switching. This is ideal for development and testing purposes or when network namespaces are not required.
    /// Ideally, the action should be a short-lived operation such as block of code that sets up the operation.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="networkNamespace">The name of the network namespace (e.g., "red1").</param>
    /// <param name="action">The action to execute within the namespace.</param>
    /// <returns>The result of the action execution.</returns>
    T ExecuteInNamespaceIfNeeded<T>(string networkNamespace, Func<T> action);
}
/// <inheritdoc cref="INetworkNamespaceService"/>
internal class NetworkNamespaceService : INetworkNamespaceService
{
    /// <summary>
    /// A null, empty or whitespace name runs the action on the current thread with no lock and no
    /// namespace switch, on any operating system.
    /// </summary>
    public T ExecuteInNamespaceIfNeeded<T>(string networkNamespace, Func<T> action)
    {
        if (string.IsNullOrWhiteSpace(networkNamespace))
        {
            return action();
        }
        // This check sits after the empty-name check, so callers that pass no namespace still work
        // on platforms other than Linux.
        if (!OperatingSystem.IsLinux())
        {
            throw new PlatformNotSupportedException("Network namespaces are only supported on Linux.");
        }
        // Any exception from the action or from the namespace switch reaches the caller unchanged.
        return ExecuteInNamespaceLinux(action, networkNamespace);            
    }
    /// <summary>
    /// This wrapper carries the Linux-only attribute, so the call is guarded by the platform check
    /// in the caller.
    /// </summary>
    [SupportedOSPlatform("Linux")]
    private static T ExecuteInNamespaceLinux<T>(Func<T> action, string networkNamespace)
    {
        return NetworkNamespaceHelper.ExecuteInNamespace(action, networkNamespace);
    }
}
