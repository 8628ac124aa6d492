/*
 * Reads BIOS details on Solaris by running the smbios-based BIOS command through the command
 * factory, reusing the path and command information that the basic-info step stored on the scan.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Bios;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class BiosDataProvider(IUnixCommandFactory unixCommandFactory) : SolarisBaseDataProvider<Bios>
{
    private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;

    public override ScannableSection Section => ScannableSection.Bios;

    public override async Task<Bios> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        return await GetBios(scan, cancellationToken).ConfigureAwait(false);
    }

    private async Task<Bios> GetBios(UnixScan scan, CancellationToken cancellationToken = default)
    {
        // Requires scan.BasicInfo to be set already; only the first tuple element, the Bios, is
        // returned and the second is dropped.
        return (await _unixCommandFactory.GetCommand<BiosWithSmbiosCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo!.CommandInformation, cancellationToken, new[] { scan.BasicInfo!.DmiDecodePath })).Item1;
    }
}
