/*
 * GetUserUidMinMax returns the UserUidMinMaxDto that GetUsersWithCatPasswd requires, so the range
 * call comes first.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Dto;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IUserCommands
    {
        List<LinuxUser> GetUsersWithCatPasswd(IDataSource dataSource, UserUidMinMaxDto userUidMinMax);
        UserUidMinMaxDto GetUserUidMinMax(IDataSource dataSource);
    }
}
