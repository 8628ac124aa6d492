/*
 * Declares six alternative df-style queries that all return LinuxHardDisk lists, plus one lsblk
 * query. The lsblk query returns LinuxPhysicalHardDisk, a separate type, so its results cannot
 * share a list with the df results.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IHardDiskCommands
    {
        List<LinuxHardDisk> GetHardDisksWithDfTk(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithDfk(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithDfl(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithDfPk(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithDfg(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithBdf(IDataSource dataSource);

        List<LinuxPhysicalHardDisk> GetPhysicalHardDisksWithLsblk(IDataSource dataSource);
    }
}
