namespace Miletra.NetworkInterfaces;

/// <summary>
/// Allows detection of changes in the network, such as changes in network interface operations state.
/// </summary>
public interface INetworkChangeDetector
{
    /// <summary>
    /// Occurs when a network interface's operational status changes.
    /// </summary>
    event EventHandler<EventArgs> NetworkChanged;
}
