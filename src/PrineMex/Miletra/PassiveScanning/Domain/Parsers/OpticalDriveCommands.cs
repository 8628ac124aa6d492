extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the OpticalDriveCommands members that have a same-named command in 224: they run it (UnixCommandRunner)
public partial class OpticalDriveCommands
{
    public global::System.Collections.Generic.List<string> GetOpticalDriveNamesWithHalFindByProperty(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.OpticalDrive.OpticalDriveNamesWithHalFindByPropertyCommand, List<string>>(dataSource);
}
