/*
 * Holds the result of one ARP lookup: the target IP, the local IP used, the resolved MAC, whether
 * the target shares the local subnet, and an optional device name. It is written out in
 * positional-record style, with an explicit constructor and a matching Deconstruct.
 */
using System.Net;
using System.Net.NetworkInformation;
using Miletra.MacTools;

namespace Miletra.Protocols.Arp.Model;

public sealed record ArpLookupResponse
{
    public ArpLookupResponse(IPAddress IpAddress, IPAddress LocalIpAddress, PhysicalAddress MacAddress,
        bool IsInSameSubnet, string? DeviceName = default)
    {
        this.IpAddress = IpAddress;
        this.LocalIpAddress = LocalIpAddress;
        this.MacAddress = MacAddress;
        this.IsInSameSubnet = IsInSameSubnet;
        this.DeviceName = DeviceName;
    }

    public IPAddress IpAddress { get; init; }
    public IPAddress LocalIpAddress { get; init; }
    public PhysicalAddress MacAddress { get; init; }
    public bool IsInSameSubnet { get; init; }
    public string? DeviceName { get; init; }

    public override string ToString()
    {
        if (!string.IsNullOrWhiteSpace(DeviceName))
        {
            return $"{IpAddress} - {DeviceName} - {MacAddress} - {LocalIpAddress}";
        }
        return $"{IpAddress} - {MacAddress} - {LocalIpAddress}";
    }

    /// <summary>
    /// The out parameters follow constructor order, so positional deconstruction such as var (ip,
    /// local, mac, same, name) = response lines up.
    /// </summary>
    public void Deconstruct(out IPAddress IpAddress, out IPAddress LocalIpAddress, out PhysicalAddress MacAddress,
        out bool IsInSameSubnet, out string? DeviceName)
    {
        IpAddress = this.IpAddress;
        LocalIpAddress = this.LocalIpAddress;
        MacAddress = this.MacAddress;
        IsInSameSubnet = this.IsInSameSubnet;
        DeviceName = this.DeviceName;
    }
}
