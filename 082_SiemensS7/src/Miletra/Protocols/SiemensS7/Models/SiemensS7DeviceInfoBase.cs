/*
 * Device fields shared by controllers and modules, readable by anyone but set only by subclasses.
 * Manufacturer defaults to "Siemens AG", a value that SiemensS7Module.InheritDeviceInfo replaces
 * with a name supplied by the caller.
 */
using System.Net.NetworkInformation;

namespace Miletra.Protocols.SiemensS7.Models;

public abstract class SiemensS7DeviceInfoBase
{
    protected SiemensS7DeviceInfoBase()
    {
    }

    public string Manufacturer { get; protected set; } = "Siemens AG";

    public string? ComponentType { get; protected set; }

    public string? DeviceName { get; protected set; }

    public string? SerialNumber { get; protected set; }

    public string? Model { get; protected set; }

    public string? PartNumber { get; protected set; }

    public string? Firmware { get; protected set; }

    public PhysicalAddress? MacAddress { get; protected set; }

    public Dictionary<string, string> ExtendedInfo { get; init; } = new Dictionary<string, string>();
}
