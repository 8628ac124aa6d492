extern alias sensor;
using System.Collections.Generic;
using System.Globalization;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the VolumeCommands members that have a same-named command in 224: they run it (UnixCommandRunner); each HAL property of a volume
// is asked by the volume's name
public partial class VolumeCommands
{
    public List<string> GetVolumeNamesWithHalFindByProperty(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Volumes.VolumeNamesWithHalFindByPropertyCommand, List<string>>(dataSource);
    public bool IsHalAvailable(IDataSource dataSource) => HalCommandsCommon.IsHalAvailableOn(dataSource);
    public string GetTypeWithHalGetProperty(IDataSource dataSource, string volumeName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Volumes.VolumeTypeWithHalGetPropertyCommand, string>(dataSource, false, volumeName);
    public string GetSizeWithHalGetProperty(IDataSource dataSource, string volumeName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Volumes.VolumeSizeWithHalGetPropertyCommand, double>(dataSource, false, volumeName).ToString(CultureInfo.InvariantCulture);
    public string GetMountedWithHalGetProperty(IDataSource dataSource, string volumeName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Volumes.VolumeMountedWithHalGetPropertyCommand, string>(dataSource, false, volumeName);
    public string GetPathWithHalGetProperty(IDataSource dataSource, string volumeName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Volumes.VolumePathWithHalGetPropertyCommand, string>(dataSource, false, volumeName);
    public string GetMountPointWithHalGetProperty(IDataSource dataSource, string volumeName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Volumes.VolumeMountPointWithHalGetPropertyCommand, string>(dataSource, false, volumeName);
    public string GetLabelWithHalGetProperty(IDataSource dataSource, string volumeName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Volumes.VolumeLabelWithHalGetPropertyCommand, string>(dataSource, false, volumeName);
}
