/*
 * Declares listings through lvs, pvs and vgs, each returning its own volume type, plus a HAL
 * chain. The chain has an availability check, a call that returns volume names, and six getters
 * that each take one name and return one property as a string. Size is among those strings, so any
 * numeric conversion is left to the caller.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IVolumeCommands
    {
        List<LinuxLogicalVolume> GetLogicalVolumesWithLvs(IDataSource dataSource);
        List<LinuxPhysicalVolume> GetPhysicalVolumesWithPvs(IDataSource dataSource);
        List<LinuxVolumeGroup> GetVolumeGroupsWithVgs(IDataSource dataSource);

        bool IsHalAvailable(IDataSource dataSource);
        List<string> GetVolumeNamesWithHalFindByProperty(IDataSource dataSource);

        string GetTypeWithHalGetProperty(IDataSource dataSource, string volumeName);

        string GetSizeWithHalGetProperty(IDataSource dataSource, string volumeName);

        string GetMountedWithHalGetProperty(IDataSource dataSource, string volumeName);

        string GetPathWithHalGetProperty(IDataSource dataSource, string volumeName);

        string GetMountPointWithHalGetProperty(IDataSource dataSource, string volumeName);

        string GetLabelWithHalGetProperty(IDataSource dataSource, string volumeName);
    }
}
