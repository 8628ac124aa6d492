using Miletra.MacTools;

// ReSharper disable InconsistentNaming

namespace Miletra.Protocols.Abstractions.Models.Asset;

/// <summary>
/// Represents a piece of hardware an asset contains.
/// </summary>
public class Module
{
    /// <summary>
    /// Hardware component class.
    /// </summary>
    public ComponentType? ComponentType { get; set; }

    /// <summary>
    /// The name of this hardware.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// The manufacturer name.
    /// </summary>
    public string? Manufacturer { get; set; }

    /// <summary>
    /// The hardware part number.
    /// </summary>
    public string? PartNumber { get; set; }

    /// <summary>
    /// The type of this network device.
    /// </summary>
    public string? Type { get; set; }

    /// <summary>
    /// Mac address of this device.
    /// </summary>
    public MacAddress? Mac { get; set; }

    /// <summary>
    /// The hardware serial number.
    /// </summary>
    public string? SerialNumber { get; set; }

    /// <summary>
    /// Model of this device.
    /// </summary>
    public string? Model { get; set; }

    /// <summary>
    /// Firmware version.
    /// </summary>
    public string? Firmware { get; set; }

    /// <summary>
    /// Other informaiton. Map from arbitrary key-value pairs.
    /// </summary>
    public Dictionary<string, string>? ExtendedInformation { get; set; }

    /// <summary>
    /// Route
    /// </summary>
    public string? Route { get; set; }

    /// <summary>
    /// Hardware position in the bus config.
    /// </summary>
    public int? PositionInBusConfig { get; set; }

    /// <summary>
    /// Module width.
    /// </summary>
    public ushort? Width { get; set; }

    /// <summary>
    /// Bus configuration of this module.
    /// </summary>
    public List<BusConfig> BusConfigs { get; set; } = [];

    /// <summary>
    /// Other assets linked to this one.
    /// </summary>
    public List<Asset> LinkedDevices { get; set; } = [];
}
