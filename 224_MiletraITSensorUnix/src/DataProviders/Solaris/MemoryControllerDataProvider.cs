/*
 * Builds the MemoryController section of a Solaris scan by running
 * MemoryControllerWithSmbiosCommand from the injected command factory. The scan's DmiDecodePath is
 * passed as an extra argument. Unlike the list-based providers, the command's value is returned as
 * is, with no empty fallback.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.FluentResults;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands.MemoryController;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;
using Miletra.IT.Sensor.Unix.Extensions;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class MemoryControllerDataProvider : SolarisBaseDataProvider<MemoryController>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public MemoryControllerDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.MemoryController;

    public override async Task<MemoryController> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        return await GetMemoryController(scan, cancellationToken)
            .ConfigureAwait(false);
    }

    private async Task<MemoryController> GetMemoryController(UnixScan scan, CancellationToken ct)
    {
        // This value comes from the scan's basic info and is forwarded unchanged as the command's
        // trailing argument.
        var arg = scan.BasicInfo.DmiDecodePath;

        var (resultValue, _) = await _unixCommandFactory.GetCommand<MemoryControllerWithSmbiosCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, ct, arg);

        // The second element of the result is discarded, and a null value passes straight through
        // to the caller.
        return resultValue;
    }
}
