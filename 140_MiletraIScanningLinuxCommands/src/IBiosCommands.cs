/*
 * Declares three LinuxBios getters. The SMBIOS and dmidecode ones need a command path and useSudo,
 * while the lsmcode one needs only the data source.
 */
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IBiosCommands
    {
        LinuxBios GetBiosWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo);
        LinuxBios GetBiosWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo);
        LinuxBios GetAixBiosWithLsmcode(IDataSource dataSource);
    }
}
