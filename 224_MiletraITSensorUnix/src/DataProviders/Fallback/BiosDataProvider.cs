/*
 * Supplies the BIOS section of a Unix scan by trying two commands in turn: one based on dmidecode
 * and, only if that yields nothing, one based on SMBIOS. Both commands come from the injected
 * command factory and receive the scan's data source, command information, cancellation token and
 * DmiDecodePath. The second value of each command's result tuple is discarded. A null result means
 * neither command produced BIOS data.
 */
using Miletra.Discovery.Common;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.Discovery.Sensor.Identity;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands.Bios;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Model;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class BiosDataProvider : FallbackBaseDataProvider<Bios>, IUnixDataProvider
{
    private readonly Commands.IUnixCommandFactory _unixCommandFactory;
    public BiosDataProvider(Commands.IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.ssBiosList;

    public override async System.Threading.Tasks.Task<Bios?> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var result = await GetBiosData(scan, cancellationToken)
            .ConfigureAwait(false);

        return result;
    }

    private async Task<Bios?> GetBiosData(UnixScan scan, CancellationToken cancellationToken)
    {
        // Tried first; any non-null result here is returned at once, so the SMBIOS command is not
        // run.
        var (dmiDecodeResult, _) = await _unixCommandFactory
            .GetCommand<BiosWithDmidecodeCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                scan.BasicInfo.DmiDecodePath);

        if (dmiDecodeResult is not null)
            return dmiDecodeResult;

        // Reached only when the dmidecode command returned null, and its result is returned as is,
        // whether null or not.
        var (smbiosResult, _) = await _unixCommandFactory
            .GetCommand<BiosWithSmbiosCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                scan.BasicInfo.DmiDecodePath);

        return smbiosResult;
    }
}
