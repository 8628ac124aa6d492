/*
 * Holds one advertised capability; ToString prints "Service:Port" when a port is set, so "ipp"
 * with port 631 prints "ipp:631".
 */
namespace Miletra.Protocols.DnsSd.Model;

public class DeviceCapability
{
    public string Service { get; set; } = string.Empty;

    public string ServiceType { get; set; } = string.Empty;

    public int? Port { get; set; }

    public string? MacAddress { get; set; }

    public MacAddressType? MacType { get; set; }

    public override string ToString()
    {
        return Port.HasValue ? $"{Service}:{Port}" : Service;
    }
}
