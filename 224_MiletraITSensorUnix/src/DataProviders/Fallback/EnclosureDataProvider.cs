/*
 * Builds the system-enclosure section of a Unix scan from up to two command runs. The
 * dmidecode-based enclosure command runs first, and the SMBIOS-based one runs only when the first
 * gives back null. Each command is fetched from the injected factory and is passed the scan's data
 * source, command information, cancellation token and DmiDecodePath, and the second element of its
 * result tuple is ignored. The provider returns null only when both commands return null.
 */
using Miletra.Discovery.Common;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.Discovery.Sensor.Identity;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands.Enclosure;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Model;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class EnclosureDataProvider : FallbackBaseDataProvider<SystemEnclosure>, IUnixDataProvider
{
    private readonly Commands.IUnixCommandFactory _unixCommandFactory;
    public EnclosureDataProvider(Commands.IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.ssSystemEnclosures;

    public override async System.Threading.Tasks.Task<SystemEnclosure?> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var result = await GetEnclosureData(scan, cancellationToken)
            .ConfigureAwait(false);

        return result;
    }

    private async Task<SystemEnclosure?> GetEnclosureData(UnixScan scan, CancellationToken cancellationToken)
    {
        // The first attempt: a non-null enclosure from this command ends the lookup without
        // running the SMBIOS command.
        var (dmiDecodeResult, _) = await _unixCommandFactory
            .GetCommand<EnclosureWithDmidecodeCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                scan.BasicInfo.DmiDecodePath);

        if (dmiDecodeResult is not null)
            return dmiDecodeResult;

        // The fallback, run only after the dmidecode command returned null; its value becomes the
        // provider's result unchanged.
        var (smbiosResult, _) = await _unixCommandFactory
            .GetCommand<EnclosureWithSmbiosCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                scan.BasicInfo.DmiDecodePath);

        return smbiosResult;
    }
}
