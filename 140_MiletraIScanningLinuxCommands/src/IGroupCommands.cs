/*
 * Declares one call that returns the group list as LinuxGroup objects from a data source.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IGroupCommands
    {
        List<LinuxGroup> GetGroupsWithCatGroup(IDataSource dataSource);
    }
}
