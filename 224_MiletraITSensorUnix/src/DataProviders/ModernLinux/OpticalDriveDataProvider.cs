/*
 * Collects the optical drive section of a modern Linux scan. GetData creates an empty
 * OpticalDrives message and appends whatever entries GetOpticalDrives returns. Those entries come
 * from up to three command runs tried in turn, each made only when the previous one produced
 * nothing. All runs use the scan's data source and command information.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.Extensions;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.OpticalDrive;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux
{

    public class OpticalDriveDataProvider(IUnixCommandFactory unixCommandFactory) : ModernLinuxBaseDataProvider<OpticalDrives>, IUnixDataProvider
    {
        private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;

        public override ScannableSection Section
        {
            get { return ScannableSection.OpticalDrives; }
        }

        public override async Task<OpticalDrives> GetData(UnixScan scan, CancellationToken cancellationToken = default(CancellationToken))
        {
            var proto = new OpticalDrives();
            var entries = proto.Entries;

            entries.AddRange(await GetOpticalDrives(scan, cancellationToken).ConfigureAwait(false));

            return proto;
        }

        private async Task<List<OpticalDriveEntry>> GetOpticalDrives(UnixScan scan, CancellationToken token)
        {
            // The first attempt uses the hwinfo-based command. The second element of the tuple
            // from ExecuteCommand is discarded, so only the entry list matters here.
            var (opticalDriveSource, _) = await _unixCommandFactory.GetCommand<OpticalDrivesWithHwinfoCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token);

            // Falls back to the lshw-based command only when the hwinfo run yielded nothing, as
            // judged by IsNullOrEmpty.
            if (opticalDriveSource.IsNullOrEmpty())
            {
                (opticalDriveSource, _) = await _unixCommandFactory.GetCommand<OpticalDrivesWithLshwCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token);
            }

            // As a last resort, reruns the hwinfo command with the extra argument "--floppy",
            // reached only when both earlier runs came back empty.
            if (opticalDriveSource.IsNullOrEmpty())
            {
                (opticalDriveSource, _) = await _unixCommandFactory.GetCommand<OpticalDrivesWithHwinfoCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token, "--floppy");
            }

            // If the final run returned null, an empty list is returned, so GetData appends no
            // entries instead of receiving null.
            return opticalDriveSource ?? [];
        }
    }
}
