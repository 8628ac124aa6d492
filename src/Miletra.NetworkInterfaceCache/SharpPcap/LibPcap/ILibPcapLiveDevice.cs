namespace SharpPcap.LibPcap;

/// <summary>
/// A live libpcap device as the callers hold it: SharpPcap 6.3.1's <see cref="ILiveDevice"/> plus the
/// members of <see cref="LibPcapLiveDevice"/> they use through it.
/// </summary>
public interface ILibPcapLiveDevice : ILiveDevice
{
    bool NonBlockingMode { get; set; }

    bool Opened { get; }

    PcapInterface Interface { get; }
}

public static class LibPcapLiveDeviceExtensions
{
    /// <summary>
    /// A new, unopened device on the same interface, so the caller can open, filter and close it
    /// without touching the shared instance from the device list.
    /// </summary>
    public static ILibPcapLiveDevice Clone(this LibPcapLiveDevice device) => new ClonedLibPcapLiveDevice(device.Interface);

    private sealed class ClonedLibPcapLiveDevice(PcapInterface pcapInterface) : LibPcapLiveDevice(pcapInterface), ILibPcapLiveDevice;
}
