/*
 * Declares one call that returns logon records as a LinuxUserLogon list.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IUserLogonCommands
    {
        List<LinuxUserLogon> GetUsersWithLastLog(IDataSource dataSource);
    }
}
