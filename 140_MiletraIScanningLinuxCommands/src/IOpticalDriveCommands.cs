/*
 * Declares optical-drive discovery through hwinfo, lshw or udevadm, each returning
 * LinuxOpticalDrive lists, plus a HAL route. The HAL route is made of parts: a yes-or-no
 * availability check, a call that returns drive names, and getters that each take one of those
 * names and return a single string.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IOpticalDriveCommands
    {
        List<LinuxOpticalDrive> GetOpticalDrivesWithHwinfo(IDataSource dataSource);
        List<LinuxOpticalDrive> GetOpticalDrivesWithSbinHwinfo(IDataSource dataSource);
        List<LinuxOpticalDrive> GetOpticalDrivesWithLshw(IDataSource dataSource);
        List<LinuxOpticalDrive> GetOpticalDrivesWithUdevadm(IDataSource dataSource);
        string GetMountPointForDevice(IDataSource dataSource, string devicePath);
        bool IsHalAvailable(IDataSource dataSource);
        List<string> GetOpticalDriveNamesWithHalFindByProperty(IDataSource dataSource);
        string GetVendorWithHalGetProperty(IDataSource dataSource, string driveName);
        string GetProductWithHalGetProperty(IDataSource dataSource, string driveName);
        string GetPathWithHalGetProperty(IDataSource dataSource, string driveName);
        string GetBusWithHalGetProperty(IDataSource dataSource, string driveName);
        string GetMountWithHalGetProperty(IDataSource dataSource, string driveName);
    }
}
