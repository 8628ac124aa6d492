/*
 * Declares a single yes-or-no check for HAL, made through a given data source.
 */
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands.Common
{
    public interface IHalCommandsCommon
    {
        bool IsHalAvailable(IDataSource dataSource);
    }
}
