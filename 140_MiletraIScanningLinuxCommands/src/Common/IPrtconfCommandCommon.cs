/*
 * Declares two prtconf calls that each return a string; the second is named for the /usr/sbin
 * path.
 */
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands.Common
{
    public interface IPrtconfCommandCommon
    {
        string GetPrtconfData(IDataSource dataSource);
        string GetUsrSbinPrtconfData(IDataSource dataSource);
    }
}
