/*
 * Contract that gathers FileInfoEntry records for the given file paths within a scan.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

public interface IFileDataCommon
{
    Task<List<FileInfoEntry>> GetFileInfos(UnixScan scan, List<string> filesToScan, CancellationToken cancellationToken = default);
}
