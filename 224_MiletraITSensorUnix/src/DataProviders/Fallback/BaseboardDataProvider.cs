/*
 * Reads baseboard data for a Unix scan by running a dmidecode-based command and, only if that
 * yields nothing, an SMBIOS-tool command. Each tool is tried only when the scan's basic info lists
 * it with sudo available, and its path comes from that same entry.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.BaseBoard;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class BaseboardDataProvider : FallbackBaseDataProvider<Baseboard>, IUnixDataProvider
{
    private readonly IUnixCommandFactory _unixCommandFactory;
    
    public BaseboardDataProvider(IUnixCommandFactory unixCommandFactory)
    {
        _unixCommandFactory = unixCommandFactory;
    }

    public override ScannableSection Section => ScannableSection.Baseboard;

    /// <summary>
    /// Delegates to the private method, so the result is null when neither tool produced a
    /// baseboard.
    /// </summary>
    public override async Task<Baseboard> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        return await InternalGetData(scan, cancellationToken).ConfigureAwait(false);
    }

    private async Task<Baseboard> InternalGetData(UnixScan unixScan, CancellationToken cancellationToken)
    {
        Baseboard baseboard = null;

        // SingleOrDefault throws if the command list holds more than one entry with this name; a
        // missing entry gives null and skips this tool.
        CommandInformation? dmidecode = unixScan.BasicInfo.CommandInformation.SingleOrDefault(c => c.CommandName == Constants.DmiDecodeCommandName);
        if (dmidecode?.IsSudoAvailable == true)
        {
            baseboard = (await _unixCommandFactory
                .GetCommand<BaseBoardWithDmidecodeCommand>()
                .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation, cancellationToken, dmidecode.CommandPath)).Item1;
        }

        // Also reached when dmidecode ran but the first item of its result tuple was null.
        if (baseboard == null)
        {
            CommandInformation? smbios = unixScan.BasicInfo.CommandInformation.SingleOrDefault(c => c.CommandName == Constants.SMBiosToolCommandName);
            if (smbios?.IsSudoAvailable == true)
            {
                baseboard = (await _unixCommandFactory
                    .GetCommand<BaseBoardWithSmbiosCommand>()
                    .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation, cancellationToken, smbios.CommandPath)).Item1;
            }
        }

        return baseboard;
    }
}
