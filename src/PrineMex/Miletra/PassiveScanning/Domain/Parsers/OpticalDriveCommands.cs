extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the OpticalDriveCommands members that have a same-named command in 224: they run it (UnixCommandRunner); hwinfo and lshw may use sudo
public partial class OpticalDriveCommands
{
    public List<string> GetOpticalDriveNamesWithHalFindByProperty(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.OpticalDrive.OpticalDriveNamesWithHalFindByPropertyCommand, List<string>>(dataSource);
    public List<LinuxOpticalDrive> GetOpticalDrivesWithHwinfo(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.OpticalDrive.OpticalDrivesWithHwinfoCommand, OpticalDriveEntry, LinuxOpticalDrive>(dataSource, false, Map);
    public List<LinuxOpticalDrive> GetOpticalDrivesWithLshw(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.OpticalDrive.OpticalDrivesWithLshwCommand, OpticalDriveEntry, LinuxOpticalDrive>(dataSource, false, Map);
    public bool IsHalAvailable(IDataSource dataSource) => HalCommandsCommon.IsHalAvailableOn(dataSource);
    public string GetVendorWithHalGetProperty(IDataSource dataSource, string driveName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.OpticalDrive.OpticalDriveVendorWithHalGetPropertyCommand, string>(dataSource, false, driveName);
    public string GetProductWithHalGetProperty(IDataSource dataSource, string driveName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.OpticalDrive.OpticalDriveProductWithHalGetPropertyCommand, string>(dataSource, false, driveName);
    public string GetPathWithHalGetProperty(IDataSource dataSource, string driveName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.OpticalDrive.OpticalDrivePathWithHalGetPropertyCommand, string>(dataSource, false, driveName);
    public string GetBusWithHalGetProperty(IDataSource dataSource, string driveName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.OpticalDrive.OpticalDriveBusWithHalGetPropertyCommand, string>(dataSource, false, driveName);
    public string GetMountWithHalGetProperty(IDataSource dataSource, string driveName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.OpticalDrive.OpticalDriveMountWithHalGetPropertyCommand, string>(dataSource, false, driveName);
    private static LinuxOpticalDrive Map(OpticalDriveEntry e) => new() { Vendor = e.Vendor, Path = e.Path, Product = e.Product, Bus = e.Bus, Mount = e.Mount };
}
