extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the HardDiskCommands members that have a same-named command in 224: they run it (UnixCommandRunner)
public partial class HardDiskCommands
{
    public List<LinuxHardDisk> GetHardDisksWithDfTk(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.HardDisk.HardDisksWithDfTkCommand, HardDiskEntry, LinuxHardDisk>(dataSource, Map);
    public List<LinuxHardDisk> GetHardDisksWithDfk(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.HardDisk.HardDisksWithDfkCommand, HardDiskEntry, LinuxHardDisk>(dataSource, Map);
    public List<LinuxHardDisk> GetHardDisksWithDfl(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.HardDisk.HardDisksWithDflCommand, HardDiskEntry, LinuxHardDisk>(dataSource, Map);
    public List<LinuxHardDisk> GetHardDisksWithDfPk(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.HardDisk.HardDisksWithDfPkCommand, HardDiskEntry, LinuxHardDisk>(dataSource, Map);
    public List<LinuxHardDisk> GetHardDisksWithDfg(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.HardDisk.HardDisksWithDfgCommand, HardDiskEntry, LinuxHardDisk>(dataSource, Map);
    public List<LinuxHardDisk> GetHardDisksWithBdf(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.HardDisk.HardDisksWithBdfCommand, HardDiskEntry, LinuxHardDisk>(dataSource, Map);
    private static LinuxHardDisk Map(HardDiskEntry e) => new()
    {
        Filesystem = e.Filesystem, Type = e.Type, Size = e.Size, Used = e.Used, Available = e.Available, Percentage = e.Percentage, MountedOn = e.MountedOn,
    };
}
