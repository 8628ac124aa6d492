namespace Miletra.Protocols.Abstractions.Models.Asset;

/// <summary>
/// Bus configuration of an asset.
/// </summary>
public class BusConfig
{
    /// <summary>
    /// Index 
    /// </summary>
    public uint Index { get; init; }

    /// <summary>
    /// The bus name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The type of the bus.
    /// </summary>
    public BusType Type { get; set; }

    /// <summary>
    /// Maximum amount of slots.
    /// </summary>
    public int MaxSize { get; set; }

    /// <summary>
    /// Module start index.
    /// </summary>
    public short ModuleStartIndex { get; set; }

    /// <summary>
    /// Hardware modules.
    /// </summary>
    public List<Module> Modules { get; set; } = [];
}
