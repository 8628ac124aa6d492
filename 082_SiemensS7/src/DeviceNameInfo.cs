using System.Collections.Generic;

/// <summary>
/// Holds a device name, an alias and free-form properties; the name and alias may be null.
/// </summary>
internal sealed class DeviceNameInfo
{
    private string? deviceName;
    private string? alias;
    private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

    public string? GetDeviceName()
    {
        return deviceName;
    }

    public void SetDeviceName(string? value)
    {
        deviceName = value;
    }

    public string? GetAlias()
    {
        return alias;
    }

    public void SetAlias(string? value)
    {
        alias = value;
    }

    /// <summary>
    /// The same dictionary instance is returned every time, so callers change it in place.
    /// </summary>
    public Dictionary<string, string> Properties => properties;
}
