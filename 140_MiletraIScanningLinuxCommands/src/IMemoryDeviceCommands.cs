/*
 * Declares two LinuxMemoryDevice list getters; both take one SmbiosCommandsInfo object in place of
 * a separate command path and useSudo flag.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IMemoryDeviceCommands
    {
        List<LinuxMemoryDevice> GetMemoryDeviceWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
        List<LinuxMemoryDevice> GetMemoryDeviceWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
    }
}
