/*
 * Supplies the baseboard section of a modern Linux scan by running the dmidecode-based baseboard
 * command from the command factory. It runs only when the scan's basic info records that sudo is
 * available. It reads the dmidecode path and command results from scan.BasicInfo, so the
 * basic-info provider has to fill that in first.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.BaseBoard;
using Miletra.IT.Sensor.Unix.DataProviders.Common;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class BaseboardDataProvider : ModernLinuxBaseDataProvider<Baseboard>
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public BaseboardDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.Baseboard;

    public override async Task<Baseboard> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var baseBoard = await GetBaseBoardUsingDmiDecode(scan, cancellationToken).ConfigureAwait(false);

        return baseBoard;
    }

    private async Task<Baseboard> GetBaseBoardUsingDmiDecode(UnixScan scan, CancellationToken cancellationToken)
    {
        Baseboard? baseBoard = null;
        // Looks up the sudo-test entry in the recorded command results. SingleOrDefault throws if
        // there is more than one such entry. A missing entry, or a null result, counts as no sudo,
        // and the command is skipped.
        if (scan.BasicInfo.CommandInformation.SingleOrDefault(x => x.CommandType == CommandType.IsSudoTest)
            ?.IsSudoAvailable ?? false)
        {
            (baseBoard, _) = await _unixCommandFactory
                .GetCommand<BaseBoardWithDmidecodeCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                    scan.BasicInfo.DmiDecodePath);
        }

        // Null when sudo was not reported as available, even though the declared return type is
        // non-nullable.
        return baseBoard;
    }
}
