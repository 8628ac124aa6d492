/*
 * Supplies the enclosure section of a Unix scan by running one command obtained from the injected
 * factory. The command gets the scan's data source, its command information and the dmidecode path
 * from its basic info. GetData only awaits the private helper, which keeps the first tuple element
 * of the command's result and returns it unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Enclosure;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class EnclosureDataProvider : ModernLinuxBaseDataProvider<SystemEnclosure>
{
    private readonly IUnixCommandFactory commandFactory;

    public EnclosureDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        commandFactory = unixCommandFactory;
    }

    /// <summary>
    /// Marks this provider's result as the Enclosures section of a scan.
    /// </summary>
    public override ScannableSection Section => ScannableSection.Enclosures;

    public override async Task<SystemEnclosure> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        SystemEnclosure systemEnclosure = await GetEnclosure(scan, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
        return systemEnclosure;
    }

    private async Task<SystemEnclosure> GetEnclosure(UnixScan scan, CancellationToken cancellationToken)
    {
        SystemEnclosure item = (await commandFactory.GetCommand<EnclosureWithDmidecodeCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, scan.BasicInfo.DmiDecodePath))
            .Item1;
        return item;
    }
}
