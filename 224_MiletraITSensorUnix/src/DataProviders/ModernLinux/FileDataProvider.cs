/*
 * Builds the file section of a Unix scan by handing the whole job to the injected shared file-data
 * helper and copying the entries it returns into a new FileInfos message.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class FileDataProvider : ModernLinuxBaseDataProvider<FileInfos>
{
    private readonly IFileDataCommon fileDataCommon;

    public FileDataProvider(IFileDataCommon fileDataCommon)
    {
        this.fileDataCommon = fileDataCommon;
    }

    public override ScannableSection Section => ScannableSection.Files;

    public override async Task<FileInfos> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        FileInfos fileInfos = new FileInfos();
        // Each call passes the helper a fresh, empty string list, and the returned entries are
        // appended in the order the helper yields them.
        fileInfos.Entries.AddRange(await fileDataCommon.GetFileInfos(scan, new List<string>(), cancellationToken).ConfigureAwait(continueOnCapturedContext: false));
        return fileInfos;
    }
}
