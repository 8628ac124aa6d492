namespace Miletra.IT.Sensor.Unix.Enums;

/// <summary>
/// Tool tags with implicit values 0 to 9; IUnixCommand.BaseCommand returns one of them.
/// </summary>
public enum UnixBaseCommand
{
    DmiDecode,
    Smbios,
    Lshw,
    Hwinfo,
    Lspci,
    Lvs,
    Pvs,
    Vgs,
    Hal_Find_By_Property,
    Hal_Get_Property
}
