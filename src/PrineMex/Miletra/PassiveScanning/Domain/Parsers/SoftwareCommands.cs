extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the SoftwareCommands members that have a same-named command in 224: they run it (UnixCommandRunner)
public partial class SoftwareCommands
{
    public List<LinuxSoftware> GetSoftwareWithDpkgQuery(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithDpkgQueryCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithDpkg(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithDpkgCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithRpm(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithRpmCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithPkgSpaceInfo(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithPkgSpaceInfoCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithPkgUnderscoreInfo(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithPkgUnderscoreInfoCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithEquery(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithEqueryCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithPkgInfoIl(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithPkgInfoIlCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithLslpp(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithLslppCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithSwlist(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithSwlistCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithPacman(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithPacmanCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithFlatpak(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithFlatpakCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    public List<LinuxSoftware> GetSoftwareWithSnap(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Software.SoftwareWithSnapCommand, SoftwareEntry, LinuxSoftware>(dataSource, Map);
    private static LinuxSoftware Map(SoftwareEntry e) => new()
    {
        Name = e.Name, Version = e.Version, Release = e.Release, Architecture = e.Architecture, InstallDate = e.InstallDate, Description = e.Description,
    };
}
