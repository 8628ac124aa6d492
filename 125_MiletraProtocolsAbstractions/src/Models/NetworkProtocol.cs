namespace Miletra.Protocols.Abstractions.Models;

/// <summary>
/// Represents the transport protocol used for network communication.
/// </summary>
public enum NetworkProtocol
{
    /// <summary>
    /// None protocol specification
    /// </summary>
    None = -1,

    /// <summary>
    /// The TCP transport protocol.
    /// </summary>
    Tcp = 0,

    /// <summary>
    /// The UDP transport protocol.
    /// </summary>
    Udp = 1,
}
