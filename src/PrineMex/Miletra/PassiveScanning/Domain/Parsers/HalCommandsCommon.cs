extern alias sensor;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// whether the host has HAL (hal-find-by-property), as 224's command finds it (UnixCommandRunner)
public partial class HalCommandsCommon : Miletra.IScanning.Linux.Commands.Common.IHalCommandsCommon
{
    public bool IsHalAvailable(IDataSource dataSource) => IsHalAvailableOn(dataSource);
    internal static bool IsHalAvailableOn(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.Hal.IsHalAvailableWithHalFindByPropertyCommand, bool>(dataSource);
}
