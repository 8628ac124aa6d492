// Missing product code: building a SensorEvent from a Sensor and bringing it up to date (callers: CreateOrUpdateSensorConsumer).
namespace Miletra.Discovery.Model.Proto.Events;

public partial class SensorEvent
{
    /// <summary>
    /// Copies the sensor's synced properties into this event and tells whether any of them differed. Properties
    /// that are not synced (last contact, last modification) never count as a change.
    /// </summary>
    public bool CheckForAndApplyUpdates(Sensor sensor)
    {
        var updated = sensor.ToSensorEvent(Action);
        if (Equals(updated))
            return false;
        foreach (var field in Descriptor.Fields.InFieldNumberOrder())
        {
            if (!field.IsRepeated)
            {
                field.Accessor.SetValue(this, field.Accessor.GetValue(updated));
                continue;
            }
            var list = (System.Collections.IList)field.Accessor.GetValue(this);
            list.Clear();
            foreach (var item in (System.Collections.IList)field.Accessor.GetValue(updated))
                list.Add(item);
        }
        return true;
    }
}

public static class SensorEventExtensions
{
    public static SensorEvent ToSensorEvent(this Sensor sensor, Action action) => new()
    {
        Action = action,
        Id = sensor.Id.ToString(),
        Name = sensor.Name ?? string.Empty,
        Version = sensor.Version ?? string.Empty,
        IpAddress = sensor.IpAddress?.ToString() ?? string.Empty,
        MacAddress = sensor.MacAddress ?? string.Empty,
        DeviceName = sensor.DeviceName ?? string.Empty,
        DeviceOs = sensor.DeviceOs ?? string.Empty,
        DeviceVersion = sensor.DeviceVersion ?? string.Empty,
        Path = sensor.Path ?? string.Empty,
        Status = sensor.Status ?? string.Empty,
        Domain = sensor.Domain ?? string.Empty,
        ComputerId = sensor.ComputerId.ToString(),
        SensorType = sensor.SensorType.ToString(),
        Restrictions = { (sensor.Restrictions ?? []).Select(r => r.ToString()) }
    };
}
