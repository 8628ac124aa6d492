using System.Data;
using System.Linq;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.Softwares;
using PrineMex.Linux;
using PrineMex.Utilities;

namespace PrineMex.BL.Linux;

/// <summary>
/// Saves a Linux scan in the newer layout (an SSH scan's, a newer agent's). Its sections go to the tables the older layout's
/// repository writes (tblLinuxSystem, tblLinuxSoftware, tblLinuxHardDisks, tblLinuxNetworkDetection, the asset's memory and
/// processors, tblLinuxPciCards, tblLinuxGraphicsCards, tblLinuxSoundCards, tblLinuxOpticalDrives, tblLinuxVolumes and, when
/// the scan read SMBIOS, tblLinuxBaseBoard, tblLinuxBios, tblLinuxEnclosure, tblLinuxMemoryController, tblLinuxMemoryDevices,
/// tblLinuxMemoryModules, tblLinuxProcessors), through that repository.
/// </summary>
public class LinuxScanningManager : PrineMex.IBL.Linux.ILinuxScanningManager
{
    private readonly IDateTimeService _dateTimeService;
    private readonly ISoftwareUniManager _softwareUniManager;

    public LinuxScanningManager(IDateTimeService dateTimeService, ISoftwareUniManager softwareUniManager)
    {
        _dateTimeService = dateTimeService;
        _softwareUniManager = softwareUniManager;
    }

    public void SaveLinuxInfo(object asset, IDbConnection con)
    {
        var scanningAsset = (ScanningAsset)asset;
        var result = scanningAsset.LinuxScanResult;
        if (result == null) return;
        scanningAsset.DeprecatedLinuxScanResult = new DeprecatedLinuxScanResult
        {
            System = result.System,
            HardDisks = result.HardDisks?.Select(d => new LinuxHardDiskInfo
            {
                Filesystem = d.Filesystem, Size = d.Size, Used = d.Used, Available = d.Available, Percentage = d.Percentage, MountedOn = d.MountedOn,
            }).ToList(),
            NetworkDetection = result.NetworkDetection?.Select(n => new LinuxNetworkDetectionInfo
            {
                Name = n.Name, Mac = n.Mac, Ip4 = n.Ip4, Ip6 = n.Ip6, Mask = n.Mask, Broadcast = n.Broadcast, Gateway = n.Gateway, LinkEncap = n.LinkEncap, Scope = n.Scope,
            }).ToList(),
            Software = result.Software?.Select(s => new LinuxSoftwareInfo
            {
                Name = s.Name, Version = s.Version, Release = s.Release, Architecture = s.Architecture, InstallDate = s.InstallDate,
            }).ToList(),
            PciCards = result.PciCards?.Select(c => new LinuxPciCardInfo
            {
                Name = c.Name, Manufacturer = c.Manufacturer, SubsystemName = c.SubsystemName, SubsystemManufacturer = c.SubsystemManufacturer, Type = c.Type, DeviceId = c.DeviceId,
            }).ToList(),
            GraphicsCards = result.GraphicsCards?.Select(c => new LinuxPciCardInfo
            {
                Name = c.Name, Manufacturer = c.Manufacturer, SubsystemName = c.SubsystemName, SubsystemManufacturer = c.SubsystemManufacturer, Type = c.Type, DeviceId = c.DeviceId,
            }).ToList(),
            SoundCards = result.SoundCards?.Select(c => new LinuxSoundCardInfo { Name = c.Name, Manufacturer = c.Manufacturer, Parent = c.Parent }).ToList(),
            OpticalDrives = result.OpticalDrives?.Select(d => new LinuxOpticalDriveInfo { Vendor = d.Vendor, Path = d.Path, Product = d.Product, Bus = d.Bus, Mount = d.Mount }).ToList(),
            Volumes = result.Volumes,
            SmBiosInfo = result.Baseboard == null && result.Bios == null && result.Enclosure == null && result.MemoryController == null
                         && result.MemoryDevices == null && result.MemoryModules == null && result.Processors == null
                ? null
                : new LinuxSMBiosInfo
                {
                    BaseBoardInfo = ToItem(result.Baseboard),
                    BiosBiosInfo = ToItem(result.Bios),
                    Enclosure = ToItem(result.Enclosure),
                    MemoryControllerInfo = ToItem(result.MemoryController, 300, "SupportedSpeeds", "SupportedMemTypes"),
                    MemoryDeviceInfo = result.MemoryDevices?.Select(d => ToItem(d)).ToList(),
                    MemoryModuleInfo = result.MemoryModules?.Select(m => ToItem(m)).ToList(),
                    ProcessorInfo = result.Processors?.Select(p => ToItem(p, 300, "Version")).ToList(),
                },
        };
        new LinuxScanningRepository(_dateTimeService, _softwareUniManager).SaveLinuxInfo(scanningAsset, con);
    }

    // an SMBIOS section as the older layout keeps it: its fields by their column names (the domain types name them so), cut to the
    // columns' 150 characters or the wider ones' length
    private static SMBiosItem ToItem(object section, int wideLength = 150, params string[] wideColumns)
    {
        if (section == null) return null;
        var item = new SMBiosItem();
        foreach (var property in section.GetType().GetProperties())
            item[property.Name] = new SMBiosField { Value = (string)property.GetValue(section), MaxLength = wideColumns.Contains(property.Name) ? wideLength : 150 };
        return item;
    }
}
