/*
 * Reads memory-controller data for a Unix scan with two commands from the command factory, both
 * given the scan's DmiDecodePath as their single extra argument. The first command's result is
 * used whenever it is non-null. Only when it is null does the second command run, and its result
 * is returned as is, even if that is null. The second element of each result tuple is discarded.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Memory;
using Miletra.IT.Sensor.Unix.Commands.MemoryController;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Extensions;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class MemoryControllerDataProvider : FallbackBaseDataProvider<MemoryController>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public MemoryControllerDataProvider(
        IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.MemoryController;

    public override async Task<MemoryController> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        return await GetFromDmidecode(scan, cancellationToken).ConfigureAwait(false);
    }

    private async Task<MemoryController> GetFromDmidecode(UnixScan scan, CancellationToken cancellationToken)
    {
        var (legacyMemoryController, _) = await _unixCommandFactory
            .GetCommand<MemoryControllerWithDmidecodeCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                new[] { scan.BasicInfo.DmiDecodePath });

        // Only null triggers the fallback; a non-null but empty controller object is returned as
        // the result.
        if (legacyMemoryController != null)
        {
            return legacyMemoryController;
        }

        // The fallback gets the same DmiDecodePath argument as the first command.
        var (smbiosMemoryController, _) = await _unixCommandFactory
            .GetCommand<MemoryControllerWithSmbiosCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                new[] { scan.BasicInfo.DmiDecodePath });

        // No further fallback exists, so GetData can return null when both commands yield nothing.
        return smbiosMemoryController;
    }
}
