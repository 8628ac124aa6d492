/*
 * Collects file information on Solaris by delegating entirely to the shared file helper and
 * wrapping its entries in a FileInfos message.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands.Common;
using Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;
using Miletra.IT.Sensor.Unix.Commands.Files;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class FileDataProvider(IFileDataCommon fileDataCommon) : SolarisBaseDataProvider<FileInfos>
{
    private readonly IFileDataCommon _fileDataCommon = fileDataCommon;
    
    public override ScannableSection Section => ScannableSection.Files;
    
    public override async Task<FileInfos> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var response = new FileInfos();
        // A new, default-constructed argument is passed as the helper's second parameter; whatever
        // entries the helper returns are appended, so an empty result yields an empty FileInfos.
        response.Entries.AddRange(
            await _fileDataCommon.GetFileInfos(scan, new(), cancellationToken).ConfigureAwait(false)
        );

        return response;
    }
}
