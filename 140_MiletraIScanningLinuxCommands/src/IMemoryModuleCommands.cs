/*
 * Declares two LinuxMemoryModule list getters, for SMBIOS and dmidecode; each takes a
 * SmbiosCommandsInfo object rather than a separate path and useSudo flag.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IMemoryModuleCommands
    {
        List<LinuxMemoryModule> GetMemoryModuleWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
        List<LinuxMemoryModule> GetMemoryModuleWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
    }
}
