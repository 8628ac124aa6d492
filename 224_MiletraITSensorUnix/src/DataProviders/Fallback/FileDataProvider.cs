/*
 * Fills the files section of a Unix scan by asking the shared file-data helper for file entries
 * and copying them into a freshly created FileInfos.
 */
using Miletra.Discovery.Common;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.Discovery.Sensor.Identity;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Model;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class FileDataProvider : FallbackBaseDataProvider<FileInfos>, IUnixDataProvider
{
    private readonly IFileDataCommon _fileDataCommon;
    public FileDataProvider(IFileDataCommon fileDataCommon)
    {
        _fileDataCommon = fileDataCommon;
    }

    public override ScannableSection Section => ScannableSection.ssFiles;

    public override async Task<FileInfos?> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var fileInfos = new FileInfos { };
        var fileInfoList = fileInfos.Entries;

        // An empty list is passed as the helper's second argument, and the entries it returns are
        // appended to Entries in the order given.
        var dataResult = await _fileDataCommon.GetFileInfos(scan, new List<string>(), cancellationToken).ConfigureAwait(false);

        fileInfoList.AddRange(dataResult);

        // A new object is always returned, so when no entries come back the caller gets an empty
        // FileInfos rather than null.
        return fileInfos;
    }
}
