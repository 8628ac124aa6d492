/*
 * Declares system facts, each gathered by one named command: uname fields, OS version and release,
 * hostname, model, serial, total memory, firmware, uptime and sudo checks, mostly as strings. Some
 * calls feed others: the string from GetVersionWithCatEtcVersion is what two release calls take as
 * versionFromCatEtcVersion, and the string from GetSystemUdiFromHal is the systemUdi that the HAL
 * manufacturer, model and serial getters need. The SMBIOS and dmidecode calls return a
 * SmbiosCommandsSystemDto from a given SmbiosCommandsInfo.
 */
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Dto;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface ISystemCommands
    {
        string GetNetworkNodeHostnameWithUnameN(IDataSource dataSource);
        string GetKernelNameWithUnameS(IDataSource dataSource);
        string GetKernelReleaseWithUnameR(IDataSource dataSource);
        string GetKernelVersionWithUnameV(IDataSource dataSource);
        string GetMachineHardwareNameWithUnameM(IDataSource dataSource);
        string GetProcessorTypeWithUnameP(IDataSource dataSource);
        string GetHardwarePlatformWithUnameI(IDataSource dataSource);

        string GetOperatingSystemWithUnameO(IDataSource dataSource);

        string GetVersionWithCatEtcVersion(IDataSource dataSource);

        /// <summary>
        /// Needs the /etc/version result first, passed in as a string.
        /// </summary>
        string GetOsReleaseWithCatEtcRelease(IDataSource dataSource, string versionFromCatEtcVersion);

        string GetOsReleaseWithCatEtcRedhatRelease(IDataSource dataSource);

        string GetOsReleaseWithHostnamectl(IDataSource dataSource, string versionFromCatEtcVersion);

        string GetOsReleaseWithOslevelR(IDataSource dataSource);

        bool IsHalAvailable(IDataSource dataSource);

        /// <summary>
        /// The string returned here is the systemUdi parameter of the three HAL getters, so it has
        /// to be fetched before any of them.
        /// </summary>
        string GetSystemUdiFromHal(IDataSource dataSource);

        string GetPcManufacturerWithHal(IDataSource dataSource, string systemUdi);

        string GetModelWithHal(IDataSource dataSource, string systemUdi);

        string GetModelWithPrtconf(IDataSource dataSource);

        string GetModelWithUsrSbinPrtconf(IDataSource dataSource);

        string GetModelWithPrtdiagV(IDataSource dataSource);

        string GetModelWithUsrSbinPrtdiagV(IDataSource dataSource);

        string GetModelWithUsrContribBinMachinfo(IDataSource dataSource);

        string GetSerialWithHal(IDataSource dataSource, string systemUdi);

        string GetSerialWithPrtconf(IDataSource dataSource);

        string GetSerialWithUsrSbinPrtconf(IDataSource dataSource);

        string GetSerialWithUsrSbinEeprom(IDataSource dataSource);

        string GetSerialWithUsrContribBinMachinfo(IDataSource dataSource);

        string GetSerialWithLshal(IDataSource dataSource);

        /// <summary>
        /// Unlike the other serial getters, this one needs a dmidecode command path supplied by the
        /// caller.
        /// </summary>
        string GetSerialWithDmidecodeSysSerialNumber(IDataSource dataSource, string dmidecodeCommandPath);

        /// <summary>
        /// Every total-memory variant returns a string rather than a number.
        /// </summary>
        string GetTotalMemoryWithCatProcMeminfo(IDataSource dataSource);
        string GetTotalMemoryWithSystctlHwPhysmem(IDataSource dataSource);
        string GetTotalMemoryWithPrtconf(IDataSource dataSource);
        string GetTotalMemoryWithUsrSbinPrtconf(IDataSource dataSource);
        string GetTotalMemoryWithXlInfo(IDataSource dataSource);
        string GetTotalMemoryWithUsrContribBinMachinfo(IDataSource dataSource);
        string GetFirmwareWithPrtconf(IDataSource dataSource);
        string GetFirmwareWithUsrSbinPrtconf(IDataSource dataSource);

        SmbiosCommandsSystemDto GetSystemInfoWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
        SmbiosCommandsSystemDto GetSystemInfoWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);

        string GetHostnameWithHostname(IDataSource dataSource);
        /// <summary>
        /// Both uptime calls return a long rather than a string.
        /// </summary>
        long GetUptimeWithCatProcUptime(IDataSource dataSource);
        long GetUptimeWithUptime(IDataSource dataSource);

        /// <summary>
        /// These are two separate bool checks, one for sudo being present and one for it being
        /// usable.
        /// </summary>
        bool IsSudoAvailable(IDataSource dataSource);
        bool IsSudoUsable(IDataSource dataSource);
    }
}
