using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.BaseBoard;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

/// <summary>
/// Represents a data provider for gathering information about the baseboard of a Solaris system.
/// </summary>
public class BaseboardDataProvider : SolarisBaseDataProvider<Baseboard>
{
    private readonly IUnixCommandFactory _unixCommandFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseboardDataProvider"/> class.
    /// </summary>
    /// <param name="unixCommandFactory">The command factory for executing Unix commands.</param>
    public BaseboardDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    /// <summary>
    /// Gets the section of the baseboard.
    /// </summary>
    public override ScannableSection Section => ScannableSection.Baseboard;

    /// <summary>
    /// Retrieves the baseboard data for the specified scan.
    /// </summary>
    /// <param name="scan">The Unix scan object.</param>
    /// <param name="cancellationToken">Optional. The cancellation token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation. The task result contains the retrieved baseboard data.</returns>
    public override async Task<Baseboard> GetData(UnixScan scan, CancellationToken cancellationToken = new CancellationToken())
    {
        return await GetBaseboardData(scan, cancellationToken).ConfigureAwait(false);
    }

    private async Task<Baseboard> GetBaseboardData(UnixScan scan, CancellationToken cancellationToken)
    {
        // The DMI decode path from the basic host information is passed as an extra argument,
        // unlike the other commands built from the same factory.
        var result = await _unixCommandFactory.GetCommand<BaseBoardWithSmbiosCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, scan.BasicInfo.DmiDecodePath);

        // Item1 is returned as is, with no empty fallback, so callers may receive null when the
        // command yields no baseboard.
        return result.Item1;
    }
}
