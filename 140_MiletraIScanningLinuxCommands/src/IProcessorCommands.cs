/*
 * Declares processor queries of two kinds: LinuxPhysicalProcessor lists from lscpu, cpuinfo,
 * sysctl, prtconf and machinfo, and LinuxProcessor lists from SMBIOS or dmidecode given a
 * SmbiosCommandsInfo. A few calls return single values instead: the psrinfo pair return a
 * model-name string, and the lsattr call returns a nullable thread count.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IProcessorCommands
    {
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithLscpu(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithCatProcCpuinfo(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithSystctlHwNcpuHwModel(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithPrtconf(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithUsrSbinPrtconf(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetAixPhysicalProcessorsWithPrtconf(IDataSource dataSource);
        /// <summary>
        /// Returns int?, so an absent count is null rather than zero.
        /// </summary>
        int? GetAixSmtThreadsWithLsattr(IDataSource dataSource);
        string GetPhysicalProcessorModelNameWithPsrinfoPv(IDataSource dataSource);
        string GetPhysicalProcessorModelNameWithUsrSbinPsrinfoPv(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithUsrContribBinMachinfo(IDataSource dataSource);

        List<LinuxProcessor> GetProcessorWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
        List<LinuxProcessor> GetProcessorWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
    }
}
