using System;
using System.Net.NetworkInformation;

namespace Miletra.NetworkInterfaces;

/// <summary>
/// Detects network address and availability changes at the NIC and IP levels (no extra internal debouncing here).
/// </summary>
public sealed class NetworkChangeDetector : INetworkChangeDetector
{
    public event EventHandler<EventArgs>? NetworkChanged;

    public NetworkChangeDetector()
    {
        // Both system events are forwarded as one event with empty args, so subscribers cannot
        // tell which kind of change happened.
        NetworkChange.NetworkAvailabilityChanged += OnNetworkChanged;
        NetworkChange.NetworkAddressChanged += OnNetworkChanged;
    }

    private void OnNetworkChanged(object? sender, EventArgs e)
    {
        NetworkChanged?.Invoke(this, EventArgs.Empty);
    }

    public void Dispose()
    {
        // Unsubscribes from the static NetworkChange events; without this the static events keep
        // this instance alive.
        NetworkChange.NetworkAvailabilityChanged -= OnNetworkChanged;
        NetworkChange.NetworkAddressChanged -= OnNetworkChanged;
    }
}
