// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.DriverScanning;

public partial class WmiScanningTarget
{
    public object AssetId { get; set; }
    public System.Security.SecureString Password { get; set; }
    public object UserName { get; set; }
}

/// <summary>A system driver of a computer (Win32_SystemDriver): what identifies it and how it runs there.</summary>
public partial class SystemDriver
{
    public SystemDriverUni SystemDriverUni { get; set; }
    public string StartMode { get; set; }
    public string State { get; set; }
}

public partial class SystemDriverUni
{
    public string Name { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
    public string PathName { get; set; }
    public string ServiceType { get; set; }
}

/// <summary>A PnP device a system driver serves (Win32_PnPEntity.Service).</summary>
public partial class SystemDriverPnpEntity
{
    public string Name { get; set; }
    public string DeviceId { get; set; }
    public string Service { get; set; }
    public string Manufacturer { get; set; }
}

/// <summary>A signed PnP driver of a device (Win32_PnPSignedDriver).</summary>
public partial class PnpSignedDriver
{
    public string DeviceId { get; set; }
    public string DriverVersion { get; set; }
    public DateTime? DriverDate { get; set; }
    public PnpSignedDriverUni PnpSignedDriverUni { get; set; }
}

public partial class PnpSignedDriverUni
{
    public string DeviceName { get; set; }
    public string Description { get; set; }
    public string Manufacturer { get; set; }
    public string DriverProviderName { get; set; }
    public string InfName { get; set; }
}

/// <summary>A printer driver of a computer (Win32_PrinterDriver; its Name is "driver,version,platform").</summary>
public partial class PrinterDriver
{
    public PrinterDriverUni PrinterDriverUni { get; set; }
    public string DriverPath { get; set; }
    public string ConfigFile { get; set; }
    public string Version { get; set; }
}

public partial class PrinterDriverUni
{
    public string Name { get; set; }
    public string SupportedPlatform { get; set; }
}
