using System.ComponentModel;

namespace Miletra.IT.Sensor.Unix.Enums;

/// <summary>
/// Chassis type codes with explicit values 0x01 to 0x1C, which follow the SMBIOS system enclosure
/// type numbering, so a raw code can be cast straight to a member; for example, 0x09 casts to
/// Laptop. Each member carries a lowercase Description text. A code outside 1 to 28, such as 0 or
/// 0x1D, has no named member, so Enum.IsDefined returns false for it and a cast yields an unnamed
/// value.
/// </summary>
public enum ChassisType
{
    [Description("other")]
    Other = 0x01,
    [Description("unknown")]
    Unknown = 0x02,
    [Description("desktop")]
    Desktop = 0x03,
    [Description("low profile desktop")]
    LowProfileDesktop = 0x04,
    [Description("pizza box")]
    PizzaBox = 0x05,
    [Description("mini tower")]
    MiniTower = 0x06,
    [Description("tower")]
    Tower = 0x07,
    [Description("portable")]
    Portable = 0x08,
    [Description("laptop")]
    Laptop = 0x09,
    [Description("notebook")]
    Notebook = 0x0A,
    [Description("hand held")]
    HandHeld = 0x0B,
    [Description("docking station")]
    DockingStation = 0x0C,
    [Description("all in one")]
    AllInOne = 0x0D,
    [Description("sub notebook")]
    SubNotebook = 0x0E,
    /// <summary>
    /// The Description text here does not follow the member name, so a lookup by description must
    /// use this exact text.
    /// </summary>
    [Description("pace saving")]
    SpaceSaving = 0x0F,
    [Description("lunch box")]
    LunchBox = 0x10,
    [Description("main server chassis")]
    MainServerChassis = 0x11,
    [Description("expansion chassis")]
    ExpansionChassis = 0x12,
    [Description("subchassis")]
    Subchassis = 0x13,
    [Description("bus expansion chassis")]
    BusExpansionChassis = 0x14,
    [Description("peripheral chassis")]
    PeripheralChassis = 0x15,
    [Description("raid chassis")]
    RaidChassis = 0x16,
    [Description("rack mount chassis")]
    RackMountChassis = 0x17,
    [Description("sealed case pc")]
    SealedCasePc = 0x18,
    [Description("multi system chassis")]
    MultiSystemChassis = 0x19,
    [Description("compact pci")]
    CompactPci = 0x1A,
    [Description("advanced tca")]
    AdvancedTca = 0x1B,
    /// <summary>
    /// This is the highest defined code, 28.
    /// </summary>
    [Description("blade")]
    Blade = 0x1C
}
