namespace Miletra.NetworkInterfaces;

using Miletra.NetworkInterfaces.Model;
using System.Net.NetworkInformation;
using System.Net.Sockets;

/// <summary>
/// Allows retrieval of network interface information from local and remote systems.
/// </summary>
public interface INetworkInterfaceService
{
    /// <summary>
    /// Occurs when a network interface's status changes.
    /// </summary>
    event EventHandler<EventArgs> NetworkChanged;

    /// <summary>
    /// Gets all network interfaces on this scanner system.
    /// </summary>
    /// <param name="networkNamespace">The name of the namespace in which to look for network interfaces. If <c>>null</c>, will use the
    /// namespace of the calling code.</param>
    /// <returns>A collection of network interfaces local to the scanner system.</returns>
    IReadOnlyList<LocalNetworkInterface> GetAllNetworkInterfaces(string? networkNamespace = null);

    /// <summary>
    /// Gets all connected (up) network interfaces on this scanner.
    /// </summary>
    /// <param name="family">If not null, only returns nodes for the given type.</param>
    /// <param name="networkNamespace">The name of the namespace in which to look for network interfaces. If <c>>null</c>, will use the
    /// namespace of the calling code.</param>
    /// <returns>A collection of network interfaces local to the scanner system.</returns>
    IReadOnlyList<LocalNetworkInterface> GetActiveNetworkInterfaces(AddressFamily? family = null,
        string? networkNamespace = null);

    /// <summary>
    /// Gets the native System.Net.NetworkInformation.NetworkInterface objects on the current system.
    /// </summary>
    /// <param name="networkNamespace">The name of the namespace in which to look for network interfaces. If <c>>null</c>, will use the
    /// namespace of the calling code.</param>
    /// <returns>A collection of native interface objects.</returns>
    NetworkInterface[] GetRawNetworkInterfaces(string? networkNamespace = null);
}
