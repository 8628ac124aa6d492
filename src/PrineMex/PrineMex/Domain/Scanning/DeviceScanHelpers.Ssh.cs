// DeviceScanHelpers members of the SSH scan (group G5): the server's identification, the login with the asset's SSH
// credentials, the host's kind from its kernel (KernelAssetClassifier over UnixSshDataSource) and the Linux scan.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Miletra.IScanning.Linux.Commands;
using Miletra.IScanning.Linux.Commands.Common;
using PrineMex.Domain.Mac;
using PrineMex.IpScanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.Scanning;

public static partial class DeviceScanHelpers
{
    /// <summary>The SSH server's identification line on the port, kept as the asset's SSH server; the port is the one scanned.</summary>
    public static void MitigateOrInitializeSshAssetByProbeIfApplicable(ScanningAsset asset, int port)
    {
        asset.SshPort = port;
        ScanSshServer(asset, port);
    }

    /// <summary>
    /// Logs in with the asset's SSH credentials in order until one works, then classifies the host from its kernel and
    /// scans it (<see cref="ScanLinuxOverSsh"/>). Every credential tried is listed on the asset; when none logs in the
    /// asset gets an authentication error naming them, when there is none a missing-credential error.
    /// </summary>
    public static void ProbeSshByFingerprintAndLookupCredentials(ScanningAsset asset, IDbConnection conn, object credentialManager)
    {
        var credentials = asset.Credentials.Get(CredentialFamily.Linux);
        if (credentials.Count == 0)
        {
            Logger.LogSection(LogSection.Sshscan, LogLevel.Info, asset, "No SSH credentials found to scan " + asset.IpAddress);
            asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.MissingCredential, ErrorText = "No SSH credentials defined." });
            return;
        }

        var port = asset.SshPort <= 0 ? 22 : asset.SshPort;
        using var ssh = new SshHelper().CreateNewSsh();
        ssh.LogWriter = new RebexLogger(asset, LogSection.SSH);
        ssh.Timeout = 60 * 1000;
        try
        {
            ssh.Connect(asset.IpAddress, port);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Sshscan, LogLevel.Info, asset, $"Could not connect via SSH to {asset.IpAddress}:{port}: {ex.Message}");
            asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.GeneralScanError, ErrorText = ex.Message });
            return;
        }
        asset.SSHServer = ssh.Session.ServerIdentification;

        foreach (var credential in credentials)
        {
            asset.CredentialsTried.Add(credential);
            try
            {
                var password = credential.Password.SecureStringToString();
                if (credential.Type == CredentialType.SshPkc || credential.Type == CredentialType.Ssh && credential.SshSubType == SshCredentialSubType.Key)
                    ssh.Login(credential.Username, new Rebex.Net.SshPrivateKey(Encoding.ASCII.GetBytes((string)credential.SSHKey), password));
                else
                    ssh.Login(credential.Username, password);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Sshscan, LogLevel.Info, asset, $"Could not login via SSH to {asset.IpAddress} using credentials for '{credential.Username}': {ex.Message}");
                continue;
            }

            var hostInfo = new UnixSshDataSource(ssh);
            var invalid = hostInfo.checkIfValid();
            if (invalid != null)
            {
                asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.GeneralScanError, ErrorText = invalid.Message });
                return;
            }
            // the credential that worked is offered first on the next scan
            (credentialManager as Miletra.Scanning.ICredentialManager)?.SetCorrectCredentialForIpMacAddress(asset.SameSubnet ? asset.Mac : asset.IpAddress, CredentialFamily.Linux, credential.Id);
            KernelAssetClassifier.Classify(hostInfo, asset);
            asset.SSH = true;
            asset.LoginSucceeded = true;
            asset.LoggedOn = DiContainer.GetInstance<IDateTimeService>().GetDatabaseDateTime();
            asset.Sudo = credential.GetSudo(credentials);
            ssh.Settings.SshParameters.Compression = true;
            ScanLinuxOverSsh(asset, new SshDataSource(asset.Sudo, ssh.UserName, ssh.ServerName, ssh));
            ssh.Disconnect();
            return;
        }

        var tried = string.Join(", ", credentials.Select(c => c.DisplayName + " - " + c.Username));
        asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.AuthFail, ErrorText = "Could not login via SSH with credentials " + tried });
    }

    /// <summary>
    /// The Linux scan of a host (logged in over SSH, or the agent's own machine): the system (uname, OS release, memory), processors,
    /// disks, network interfaces and packages, the PCI, graphics and sound cards, optical drives and HAL's volumes, and the SMBIOS
    /// sections (system maker and serial, mainboard, BIOS, chassis, memory, processors) where the host has dmidecode or smbios
    /// and lets the user run it with sudo; each read with the Linux commands (140) and their fallbacks in the IT sensor's (224) order.
    /// </summary>
    public static LinuxScanResult ScanLinux(PrineMex.Utilities.DataSource.IDataSource dataSource, ISystemCommands system, IProcessorCommands processorCommands,
        ISoftwareCommands software, IHardDiskCommands hardDisks, INetworkDetectionCommands networkDetection, LinuxHardwareCommands hardware)
    {
        var version = system.GetVersionWithCatEtcVersion(dataSource);
        var processors = processorCommands.GetPhysicalProcessorsWithLscpu(dataSource) ?? processorCommands.GetPhysicalProcessorsWithCatProcCpuinfo(dataSource);
        var useSudo = system.IsSudoAvailable(dataSource);
        var isHalAvailable = hardware.Hal.IsHalAvailable(dataSource);
        var result = new LinuxScanResult
        {
            System = new LinuxSystemInfo
            {
                NetworkNodeHostname = system.GetNetworkNodeHostnameWithUnameN(dataSource),
                KernelName = system.GetKernelNameWithUnameS(dataSource),
                KernelRelease = system.GetKernelReleaseWithUnameR(dataSource),
                KernelVersion = system.GetKernelVersionWithUnameV(dataSource),
                MachineHardwareName = system.GetMachineHardwareNameWithUnameM(dataSource),
                ProcessorType = system.GetProcessorTypeWithUnameP(dataSource),
                HardwarePlatform = system.GetHardwarePlatformWithUnameI(dataSource),
                OperatingSystem = system.GetOperatingSystemWithUnameO(dataSource),
                OsRelease = system.GetOsReleaseWithHostnamectl(dataSource, version) ?? system.GetOsReleaseWithCatEtcRelease(dataSource, version),
                TotalMemory = system.GetTotalMemoryWithCatProcMeminfo(dataSource),
                CpuName = processors?.FirstOrDefault()?.ModelName,
                CpuCount = processors?.Sum(p => Math.Max(1, p.Sockets)) ?? 0,
            },
            PhysicalProcessors = processors,
            HardDisks = hardDisks.GetHardDisksWithDfTk(dataSource) ?? hardDisks.GetHardDisksWithDfk(dataSource),
            NetworkDetection = networkDetection.GetNetworkInterfacesWithSbinIpA(dataSource),
            Software = software.GetSoftwareWithDpkgQuery(dataSource) ?? software.GetSoftwareWithRpm(dataSource),
            PciCards = hardware.PciCards.GetPciCardsWithLspciVm(dataSource, useSudo) ?? [],
            GraphicsCards = hardware.GraphicsCards.GetGraphicCardsWithLspciVm(dataSource, useSudo).OrIfEmpty(() => hardware.GraphicsCards.GetGraphicCardsWithPciconfLv(dataSource)) ?? [],
            SoundCards = ScanSoundCards(dataSource, hardware.SoundCards, useSudo, isHalAvailable),
            OpticalDrives = ScanOpticalDrives(dataSource, hardware.OpticalDrives, isHalAvailable),
            Volumes = isHalAvailable ? ScanHalVolumes(dataSource, hardware.Volumes) : [],
        };
        // the sensor's next step after the interfaces: their gateways from the default routes
        if (result.NetworkDetection is { Count: > 0 })
            networkDetection.GetAndMapDefaultGatewayWithIpRoute(dataSource, result.NetworkDetection);
        ScanSmbios(dataSource, result, hardware, processorCommands, system, useSudo);
        return result;
    }

    // the list, or when it is null or empty what the next command gives
    private static List<T> OrIfEmpty<T>(this List<T> list, Func<List<T>> next) => list is { Count: > 0 } ? list : next();

    private static List<PrineMex.Domain.Linux.LinuxSoundCard> ScanSoundCards(PrineMex.Utilities.DataSource.IDataSource dataSource, ISoundCardCommands soundCards, bool useSudo, bool isHalAvailable)
    {
        var found = soundCards.GetSoundCardsWithLspciVm(dataSource, useSudo).OrIfEmpty(() => soundCards.GetSoundCardsWithLshw(dataSource));
        if (found is { Count: > 0 } || !isHalAvailable)
            return found ?? [];
        // HAL: each sound device's parent PCI device gives the card and its vendor
        return (soundCards.GetSoundCardNamesWithHalFindByProperty(dataSource) ?? []).Select(name =>
        {
            var parent = soundCards.GetParentWithHalGetProperty(dataSource, name);
            return new PrineMex.Domain.Linux.LinuxSoundCard
            {
                Parent = parent, Name = soundCards.GetCardWithHalGetProperty(dataSource, parent ?? name), Manufacturer = soundCards.GetVendorWithHalGetProperty(dataSource, parent ?? name),
            };
        }).ToList();
    }

    private static List<PrineMex.Domain.Linux.LinuxOpticalDrive> ScanOpticalDrives(PrineMex.Utilities.DataSource.IDataSource dataSource, IOpticalDriveCommands drives, bool isHalAvailable)
    {
        var found = drives.GetOpticalDrivesWithHwinfo(dataSource).OrIfEmpty(() => drives.GetOpticalDrivesWithLshw(dataSource));
        if (found is { Count: > 0 } || !isHalAvailable)
            return found ?? [];
        return (drives.GetOpticalDriveNamesWithHalFindByProperty(dataSource) ?? []).Select(name => new PrineMex.Domain.Linux.LinuxOpticalDrive
        {
            Vendor = drives.GetVendorWithHalGetProperty(dataSource, name), Path = drives.GetPathWithHalGetProperty(dataSource, name),
            Product = drives.GetProductWithHalGetProperty(dataSource, name), Bus = drives.GetBusWithHalGetProperty(dataSource, name),
            Mount = drives.GetMountWithHalGetProperty(dataSource, name),
        }).ToList();
    }

    // HAL's volumes: the path and mount point are asked only of a mounted one
    private static List<LinuxVolumeInfo> ScanHalVolumes(PrineMex.Utilities.DataSource.IDataSource dataSource, IVolumeCommands volumes)
        => (volumes.GetVolumeNamesWithHalFindByProperty(dataSource) ?? []).Select(name =>
        {
            var volume = new LinuxVolumeInfo
            {
                Type = volumes.GetTypeWithHalGetProperty(dataSource, name), Size = volumes.GetSizeWithHalGetProperty(dataSource, name),
                Mounted = volumes.GetMountedWithHalGetProperty(dataSource, name), Label = volumes.GetLabelWithHalGetProperty(dataSource, name),
            };
            if (volume.Mounted == "true")
            {
                volume.Path = volumes.GetPathWithHalGetProperty(dataSource, name);
                volume.MountPoint = volumes.GetMountPointWithHalGetProperty(dataSource, name);
            }
            return volume;
        }).ToList();

    /// <summary>
    /// The SMBIOS sections, read with dmidecode (found on the path, else in /usr/sbin or /sbin) or else Solaris' smbios, which need
    /// sudo: without either tool or sudo they stay null, and the tables of an earlier scan are kept.
    /// </summary>
    private static void ScanSmbios(PrineMex.Utilities.DataSource.IDataSource dataSource, LinuxScanResult result, LinuxHardwareCommands hardware,
        IProcessorCommands processorCommands, ISystemCommands system, bool useSudo)
    {
        var tools = hardware.Smbios;
        var info = new PrineMex.Domain.Linux.SmbiosCommandsInfo { UseSudo = useSudo };
        info.DmidecodePath = NullIfEmpty(tools.GetDmidecodePathWithCommandVDmidecode(dataSource)) ?? NullIfEmpty(tools.GetDmidecodePathWithUsrSbinDmidecode(dataSource))
            ?? NullIfEmpty(tools.GetDmidecodePathWithSbinDmidecode(dataSource));
        if (info.DmidecodePath == null)
            info.SmbiosPath = NullIfEmpty(tools.GetSmbiosPathWithCommandVSmbios(dataSource, useSudo)) ?? NullIfEmpty(tools.GetSmbiosPathWithUsrSbinSmbios(dataSource))
                ?? NullIfEmpty(tools.GetSmbiosPathWithSbinSmbios(dataSource));
        if (!useSudo || info.DmidecodePath == null && info.SmbiosPath == null)
            return;
        var dmidecode = info.DmidecodePath != null;
        var path = info.DmidecodePath ?? info.SmbiosPath;
        var systemInfo = dmidecode ? system.GetSystemInfoWithDmidecode(dataSource, info) : system.GetSystemInfoWithSmbios(dataSource, info);
        result.System.Manufacturer = systemInfo?.Manufacturer;
        result.System.Serial = systemInfo?.Serial;
        result.Baseboard = dmidecode ? hardware.Baseboard.GetBaseBoardWithDmidecode(dataSource, path, true) : hardware.Baseboard.GetBaseBoardWithSmbios(dataSource, path, true);
        result.Bios = dmidecode ? hardware.Bios.GetBiosWithDmidecode(dataSource, path, true) : hardware.Bios.GetBiosWithSmbios(dataSource, path, true);
        result.Enclosure = dmidecode ? hardware.Enclosure.GetEnclosureWithDmidecode(dataSource, path, true) : hardware.Enclosure.GetEnclosureWithSmbios(dataSource, path, true);
        result.MemoryController = dmidecode ? hardware.MemoryController.GetMemoryControllerWithDmidecode(dataSource, path, true) : hardware.MemoryController.GetMemoryControllerWithSmbios(dataSource, path, true);
        result.MemoryDevices = dmidecode ? hardware.MemoryDevices.GetMemoryDeviceWithDmidecode(dataSource, info) : hardware.MemoryDevices.GetMemoryDeviceWithSmbios(dataSource, info);
        result.MemoryModules = dmidecode ? hardware.MemoryModules.GetMemoryModuleWithDmidecode(dataSource, info) : hardware.MemoryModules.GetMemoryModuleWithSmbios(dataSource, info);
        result.Processors = dmidecode ? processorCommands.GetProcessorWithDmidecode(dataSource, info) : processorCommands.GetProcessorWithSmbios(dataSource, info);
    }

    private static string NullIfEmpty(string text) => string.IsNullOrWhiteSpace(text) ? null : text;

    /// <summary>The Linux scan of a host logged in over SSH, as the asset's Linux result.</summary>
    internal static void ScanLinuxOverSsh(ScanningAsset asset, PrineMex.Utilities.DataSource.IDataSource dataSource)
    {
        asset.LinuxScanResult = ScanLinux(dataSource, DiContainer.GetInstance<ISystemCommands>(), DiContainer.GetInstance<IProcessorCommands>(),
            DiContainer.GetInstance<ISoftwareCommands>(), DiContainer.GetInstance<IHardDiskCommands>(), DiContainer.GetInstance<INetworkDetectionCommands>(),
            new LinuxHardwareCommands(DiContainer.GetInstance<IHalCommandsCommon>(), DiContainer.GetInstance<IPciCardCommands>(), DiContainer.GetInstance<IGraphicsCardCommands>(),
                DiContainer.GetInstance<ISoundCardCommands>(), DiContainer.GetInstance<IOpticalDriveCommands>(), DiContainer.GetInstance<IVolumeCommands>(),
                DiContainer.GetInstance<ISmbiosCommandsCommon>(), DiContainer.GetInstance<IBaseboardCommands>(), DiContainer.GetInstance<IBiosCommands>(),
                DiContainer.GetInstance<IEnclosureCommands>(), DiContainer.GetInstance<IMemoryControllerCommands>(), DiContainer.GetInstance<IMemoryDeviceCommands>(),
                DiContainer.GetInstance<IMemoryModuleCommands>()));
        var scanned = asset.LinuxScanResult;
        Logger.LogSection(LogSection.Sshscan, LogLevel.Info, asset, $"Linux scan over SSH: {scanned.System.OsRelease}, {scanned.Software?.Count ?? 0} packages, " +
            $"{scanned.PciCards.Count} PCI cards, {scanned.Volumes.Count} volumes, SMBIOS {(scanned.Baseboard ?? scanned.Bios ?? (object)scanned.Processors) != null}");
    }
}

/// <summary>The Linux commands (140) of the scan's hardware sections, beside those of the system, disks, interfaces and packages.</summary>
public record LinuxHardwareCommands(IHalCommandsCommon Hal, IPciCardCommands PciCards, IGraphicsCardCommands GraphicsCards, ISoundCardCommands SoundCards,
    IOpticalDriveCommands OpticalDrives, IVolumeCommands Volumes, ISmbiosCommandsCommon Smbios, IBaseboardCommands Baseboard, IBiosCommands Bios,
    IEnclosureCommands Enclosure, IMemoryControllerCommands MemoryController, IMemoryDeviceCommands MemoryDevices, IMemoryModuleCommands MemoryModules);
