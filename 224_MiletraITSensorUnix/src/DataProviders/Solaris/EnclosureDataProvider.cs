/*
 * Reads the system enclosure on Solaris the same way BIOS data is read: the factory's smbios
 * enclosure command runs against the scan's data source with the stored smbios path as its single
 * argument.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Enclosure;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class EnclosureDataProvider(IUnixCommandFactory unixCommandFactory) : SolarisBaseDataProvider<SystemEnclosure>
{
    private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;

    public override ScannableSection Section => ScannableSection.Enclosure;

    public override async Task<SystemEnclosure> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        return await GetEnclosure(scan, cancellationToken).ConfigureAwait(false);
    }
    
    private async Task<SystemEnclosure> GetEnclosure(UnixScan scan, CancellationToken cancellationToken = default)
    {
        // Throws if scan.BasicInfo is still null, so this provider depends on basic info being
        // gathered first; Item1 of the returned tuple is the enclosure.
        return (await _unixCommandFactory.GetCommand<EnclosureWithSmbiosCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo!.CommandInformation, cancellationToken, new[] { scan.BasicInfo!.DmiDecodePath })).Item1;
    }
}
