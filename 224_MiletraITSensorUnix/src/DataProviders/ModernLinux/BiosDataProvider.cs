/*
 * Supplies the BIOS section of a modern Linux scan by running the dmidecode-based BIOS command. It
 * passes the command information and dmidecode path recorded in scan.BasicInfo, so basic info must
 * be collected first. Unlike the baseboard provider, it does no sudo check before running the
 * command.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Bios;
using Miletra.IT.Sensor.Unix.DataProviders.Common;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class BiosDataProvider : ModernLinuxBaseDataProvider<Bios>
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    public BiosDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.Bios;

    public override async Task<Bios> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var bios = await GetBiosUsingDmiDecode(scan, cancellationToken).ConfigureAwait(false);

        return bios;
    }

    private async Task<Bios> GetBiosUsingDmiDecode(UnixScan scan, CancellationToken cancellationToken)
    {
        // Only the first element of the returned tuple is kept; the BIOS value is whatever the
        // command produced, and the second element is discarded.
        var (bios, _) = await _unixCommandFactory
            .GetCommand<BiosWithDmidecodeCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                scan.BasicInfo.DmiDecodePath);

        return bios;
    }
}
