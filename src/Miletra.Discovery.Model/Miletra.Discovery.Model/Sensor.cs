// Missing product code (Miletra.Discovery.Model: the sensor entity and its enums), written from 218's
// CreateOrUpdateSensorConsumer, 219's sensor messages and 220's HubContext.
using System.Net;
using Miletra.Discovery.Model.Common;

namespace Miletra.Discovery.Model;

public enum SensorType
{
    localagent
}

public enum SensorAuthorization
{
    OK,
    UntrustedDevice
}

public enum Restriction
{
    UnsupportedVersion
}

public class Sensor : IEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Version { get; set; }
    public IPAddress IpAddress { get; set; }
    public string MacAddress { get; set; }
    public string DeviceName { get; set; }
    public string DeviceOs { get; set; }
    public string DeviceVersion { get; set; }
    public string Path { get; set; }
    public string Domain { get; set; }
    public Guid ComputerId { get; set; }
    public string Status { get; set; }
    public DateTimeOffset LastContact { get; set; }
    public DateTimeOffset LastModification { get; set; }
    public int PollingIntervalInSeconds { get; set; }
    public int MaxParallelism { get; set; }
    public SensorType SensorType { get; set; }
    public List<Restriction> Restrictions { get; set; } = [];
}

/// <summary>Answer to a sensor that registers: whether the hub trusts it.</summary>
public class GetOrCreateSensorResponse
{
    public SensorAuthorization SensorAuthorization { get; init; }
}
