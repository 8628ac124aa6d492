// Missing product code (Miletra.Discovery.Model.SensorIdentificationInfo), written from 218's CreateOrUpdateSensorConsumer.
using System.Net;
using System.Net.NetworkInformation;

namespace Miletra.Discovery.Model.SensorIdentificationInfo;

/// <summary>Who a sensor is: its id, name, the machine it runs on and how it is reached.</summary>
public class SensorIdentification
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Version { get; set; }
    public string DeviceName { get; set; }
    public string DeviceOs { get; set; }
    public string DeviceVersion { get; set; }
    public string Path { get; set; }
    public string Domain { get; set; }
    public Guid ComputerId { get; set; }
    public string SensorAuthCode { get; set; }
    public ConnectionInfo ConnectionInfo { get; set; }
    public IEnumerable<Restriction> SensorRestrictions { get; set; } = [];

    public override string ToString() => $"{Name} ({Id}) on {DeviceName}";
}

public class ConnectionInfo
{
    public IPAddress IpAddress { get; set; }
    public PhysicalAddress MacAddress { get; set; }
}
