/*
 * Declares one call that returns machinfo output as a string from a data source.
 */
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands.Common
{
    public interface IMachinfoCommandCommon
    {
        string GetUsrContribBinMachinfoData(IDataSource dataSource);
    }
}
