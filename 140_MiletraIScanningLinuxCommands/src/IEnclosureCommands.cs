/*
 * Declares two LinuxEnclosure getters, one taking an SMBIOS command path and one a dmidecode path,
 * both with a useSudo flag.
 */
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IEnclosureCommands
    {
        LinuxEnclosure GetEnclosureWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo);
        LinuxEnclosure GetEnclosureWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo);
    }
}
