/*
 * Gathers a Solaris host's open ports by running a netstat-based command, then passes each
 * reported port to a port-check client aimed at the scanned IP address. Each port number goes to
 * the client once, and the client's results are matched back to the netstat entries by port
 * number.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.Clients.OpenPorts;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.OpenPorts;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;
namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris
{
	public class OpenPortsDataProvider : SolarisBaseDataProvider<OpenPorts>, IUnixDataProvider, Miletra.IT.Sensor.Common.OSScanner.IDataProvider<UnixScan>
	{
		private readonly IUnixCommandFactory unixCommandFactory;
		private readonly IOpenPortClient openPortClient;
		/// <Inheritdoc/>
		public override ScannableSection Section => ScannableSection.OpenPorts;
		/// <summary>
		/// Constructs a new instance of <see cref="OpenPortsDataProvider"/>
		/// </summary>
		/// <param name="unixCommandFactory">A factory to get commands from</param>
		public OpenPortsDataProvider(IUnixCommandFactory unixCommandFactory, IOpenPortClient openPortClient)
		{
			this.unixCommandFactory = unixCommandFactory;
			this.openPortClient = openPortClient;
		}
		public override async Task<OpenPorts> GetData(UnixScan scan, CancellationToken cancellationToken = default)
		{
			return await GetDataInternalAsync(scan, cancellationToken).ConfigureAwait(false);
		}
		private async Task<OpenPorts> GetDataInternalAsync(UnixScan scan, CancellationToken cancellationToken)
		{
			var result = await unixCommandFactory.GetCommand<OpenPortsWithNetstatCommand>()
				.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

			// A null command result makes this comparison false, so no port check is made and null
			// is returned.
			if (result.Item1?.Entries.Count > 0)
			{
				var openPortScanInfo = await openPortClient
					.CheckOpenPorts(scan.IpAddress, result.Item1.Entries.Select(entry => entry.Number).Distinct(), cancellationToken);

				// An inner join skips entries with no matching check result. Entries that share a
				// port number each pair with that port's result.
				var scanInfoItems = result.Item1.Entries.Join(openPortScanInfo, o => o.Number, o => o.Port,
					(openPort, info) => (openPort, info));

				foreach (var (openPort, info) in scanInfoItems)
				{
					info.MapScanInfoToProto(openPort);
				}
			}

			// The netstat result is returned whether or not the port check ran.
			return result.Item1;
		}
	}
}
