extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the SystemCommands members that have a same-named command in 224: they run it (UnixCommandRunner)
public partial class SystemCommands
{
    public string GetNetworkNodeHostnameWithUnameN(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.NetworkNodeHostnameWithUnameNCommand, string>(dataSource);
    public string GetKernelNameWithUnameS(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.KernelNameWithUnameSCommand, string>(dataSource);
    public string GetKernelReleaseWithUnameR(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.KernelReleaseWithUnameRCommand, string>(dataSource);
    public string GetKernelVersionWithUnameV(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.KernelVersionWithUnameVCommand, string>(dataSource);
    public string GetMachineHardwareNameWithUnameM(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.MachineHardwareNameWithUnameMCommand, string>(dataSource);
    public string GetProcessorTypeWithUnameP(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.ProcessorTypeWithUnamePCommand, string>(dataSource);
    public string GetHardwarePlatformWithUnameI(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.HardwarePlatformWithUnameICommand, string>(dataSource);
    public string GetOperatingSystemWithUnameO(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.OperatingSystemWithUnameOCommand, string>(dataSource);
    public string GetVersionWithCatEtcVersion(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.VersionWithCatEtcVersionCommand, string>(dataSource);
    public string GetOsReleaseWithCatEtcRedhatRelease(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.OsReleaseWithCatEtcRedhatReleaseCommand, string>(dataSource);
    public string GetOsReleaseWithOslevelR(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.OsReleaseWithOslevelRCommand, string>(dataSource);
    public string GetModelWithPrtdiagV(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.ModelWithPrtdiagVCommand, string>(dataSource);
    public string GetSerialWithUsrSbinEeprom(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.SerialWithUsrSbinEepromCommand, string>(dataSource);
    public string GetSerialWithLshal(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.SerialWithLshalCommand, string>(dataSource);
    public string GetTotalMemoryWithCatProcMeminfo(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.TotalMemoryWithCatProcMeminfoCommand, string>(dataSource);
    public string GetTotalMemoryWithSystctlHwPhysmem(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.TotalMemoryWithSystctlHwPhysmemCommand, string>(dataSource);
    public string GetTotalMemoryWithXlInfo(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.TotalMemoryWithXlInfoCommand, string>(dataSource);
    public string GetHostnameWithHostname(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.HostnameWithHostnameCommand, string>(dataSource);
    public long GetUptimeWithCatProcUptime(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.UptimeWithCatProcUptimeCommand, long>(dataSource);
    public long GetUptimeWithUptime(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.UptimeWithUptimeCommand, long>(dataSource);
    public bool IsHalAvailable(IDataSource dataSource) => HalCommandsCommon.IsHalAvailableOn(dataSource);
    public string GetSystemUdiFromHal(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.SystemUdiWithHalCommand, string>(dataSource);
    public string GetPcManufacturerWithHal(IDataSource dataSource, string systemUdi) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.PcManufacturerWithHalCommand, string>(dataSource, false, systemUdi);
    public string GetModelWithHal(IDataSource dataSource, string systemUdi) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.ModelWithHalCommand, string>(dataSource, false, systemUdi);
    public string GetSerialWithHal(IDataSource dataSource, string systemUdi) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.SerialWithHalCommand, string>(dataSource, false, systemUdi);
    // Solaris' prtconf, as the sensor reads it
    public string GetModelWithPrtconf(IDataSource dataSource) => Prtconf(dataSource)?.Model;
    public string GetSerialWithPrtconf(IDataSource dataSource) => Prtconf(dataSource)?.Serial;
    public string GetTotalMemoryWithPrtconf(IDataSource dataSource) => Prtconf(dataSource)?.TotalMemory;
    public string GetFirmwareWithPrtconf(IDataSource dataSource) => Prtconf(dataSource)?.Firmware;
    private static sensor::Miletra.IT.Sensor.Unix.Dto.SystemInfoDto Prtconf(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.Prtconf.PrtconfCommand, sensor::Miletra.IT.Sensor.Unix.Dto.SystemInfoDto>(dataSource);
    public bool IsSudoAvailable(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.SudoTests.IsSudoAvailableCommand, bool>(dataSource);
    public PrineMex.Domain.Linux.Dto.SmbiosCommandsSystemDto GetSystemInfoWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
        => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.SystemInfoWithSmbiosCommand, sensor::Miletra.IT.Sensor.Unix.Dto.DmiDecodeCommandsSystemDto>(dataSource, smbiosCommandsInfo.UseSudo, smbiosCommandsInfo.SmbiosPath));
    public PrineMex.Domain.Linux.Dto.SmbiosCommandsSystemDto GetSystemInfoWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
        => Map(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.SystemInfoWithDmidecodeCommand, sensor::Miletra.IT.Sensor.Unix.Dto.DmiDecodeCommandsSystemDto>(dataSource, smbiosCommandsInfo.UseSudo, smbiosCommandsInfo.DmidecodePath));
    private static PrineMex.Domain.Linux.Dto.SmbiosCommandsSystemDto Map(sensor::Miletra.IT.Sensor.Unix.Dto.DmiDecodeCommandsSystemDto e) => e == null ? null : new()
    {
        Manufacturer = e.Manufacturer, Model = e.Model, Version = e.Version, Serial = e.Serial, Uuid = e.Uuid,
    };

    public string GetOsReleaseWithCatEtcRelease(IDataSource dataSource, string versionFromCatEtcVersion)
        => WithVersion(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.OsReleaseWithCatEtcReleaseCommand, string>(dataSource), versionFromCatEtcVersion);

    public string GetOsReleaseWithHostnamectl(IDataSource dataSource, string versionFromCatEtcVersion)
        => WithVersion(UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.System.OsReleaseWithHostnamectlCommand, string>(dataSource), versionFromCatEtcVersion);

    // the release with the /etc version text after it, as the sensor's operating system section builds it, unless the
    // release already names its version
    private static string WithVersion(string osRelease, string versionFromCatEtcVersion)
        => string.IsNullOrWhiteSpace(osRelease) || string.IsNullOrWhiteSpace(versionFromCatEtcVersion) || osRelease.Contains("version")
            ? osRelease
            : osRelease + " " + versionFromCatEtcVersion;
}
