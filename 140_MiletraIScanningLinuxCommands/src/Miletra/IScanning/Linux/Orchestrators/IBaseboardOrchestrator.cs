/*
 * Declares one call that takes the data source, an isSolaris flag, a SmbiosCommandsInfo and a
 * LinuxSectionInfo list, and returns a single LinuxBaseboard.
 */
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;
using System.Collections.Generic;

namespace Miletra.IScanning.Linux.Orchestrators
{
    public interface IBaseboardOrchestrator
    {
        LinuxBaseboard GetBaseBoardInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos);
    }
}
