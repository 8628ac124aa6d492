/*
 * Declares two LinuxMemoryController getters, one given an SMBIOS command path and one a dmidecode
 * path, each with useSudo.
 */
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IMemoryControllerCommands
    {
        LinuxMemoryController GetMemoryControllerWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo);

        LinuxMemoryController GetMemoryControllerWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo);
    }
}
