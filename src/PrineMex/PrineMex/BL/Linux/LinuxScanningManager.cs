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
/// processors), through that repository.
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
        };
        new LinuxScanningRepository(_dateTimeService, _softwareUniManager).SaveLinuxInfo(scanningAsset, con);
    }
}
