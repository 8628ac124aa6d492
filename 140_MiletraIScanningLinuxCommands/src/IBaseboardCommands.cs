/*
 * Declares two ways to get a LinuxBaseboard, one given an SMBIOS command path and one given a
 * dmidecode path, each with a useSudo flag.
 */
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IBaseboardCommands
    {
        LinuxBaseboard GetBaseBoardWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo);

        LinuxBaseboard GetBaseBoardWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo);
    }
}
