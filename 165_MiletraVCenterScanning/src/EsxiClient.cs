/*
 * Scans one ESXi host over the vSphere API. It points the injected HTTP client at the host and
 * opens a session through the base class. It then fetches datastores, calls CreateArpTable, and
 * fetches virtual machines and hosts. The session is closed in a finally block before mapping, so
 * mapping works only on the fetched lists. Errors during fetching and mapping become failed
 * results rather than exceptions, and the first mapped host is returned as the scan result.
 */
using System.Net;
using System.Threading;
using FluentResults;
using Miletra.VCenterScanning.Domain;
using Miletra.VCenterScanning.Interfaces;
using Miletra.VCenterScanning.Vim;
using Microsoft.Extensions.Logging;

namespace Miletra.VCenterScanning;

public class EsxiClient : BaseVCenterClient, IEsxiClient
{
    private readonly HttpClient _httpClient;

    public EsxiClient(HttpClient httpClient, ILogger<VCenterClient> logger, IIpAddressDataProvider ipAddressDataProvider, IArpProvider arpProvider) : base(logger, ipAddressDataProvider, arpProvider, "ESXi")
    {
        _httpClient = httpClient;
    }

    public async Task<Result<Esxi>> Scan(IPAddress ipAddress, string username, string password, List<Ipv4AndMask>? ipv4AndMasksOfScanServerInterfaces = default, CancellationToken cancellationToken = default, bool writeXmlResponseToFile = false, bool fetchMinimalProperties = false)
    {
        // The base address is set on each scan, so the target host comes from the caller's IP and
        // not from the client registration.
        _httpClient.BaseAddress = new Uri($"https://{ipAddress}/");

        Result<VimClient> clientResult = await base.SetupConnection(
            _httpClient,
            username,
            password,
            writeXmlResponseToFile,
            fetchMinimalProperties,
            cancellationToken).ConfigureAwait(false);

        // Connection failures return their errors unchanged and skip disconnecting, since no
        // client was obtained.
        if (clientResult.IsFailed)
        {
            return Result.Fail(clientResult.Errors);
        }

        // Cancellation here throws to the caller because it is outside the try. Inside the try it
        // is caught and returned as a failed result.
        cancellationToken.ThrowIfCancellationRequested();

        var client = clientResult.Value;
        IList<Vim.Model.Datastore> dataStores;
        IList<Vim.Model.VirtualMachine> vms;
        IList<Vim.Model.HostSystem> hosts;
        List<IpMacInfo> arpTable;
        try
        {
            Logger.LogDebug("{ScanType} - Fetching data store.", ScanType);
            dataStores = await GetDataStores(client, cancellationToken).ConfigureAwait(false);

            cancellationToken.ThrowIfCancellationRequested();
            Logger.LogDebug("{ScanType} - Fetching virtual machines.", ScanType);
            // The same ARP table is passed to GetVms and later to MapVms.
            arpTable = CreateArpTable();

            cancellationToken.ThrowIfCancellationRequested();
            vms = await GetVms(client, arpTable, ipv4AndMasksOfScanServerInterfaces, cancellationToken).ConfigureAwait(false);

            cancellationToken.ThrowIfCancellationRequested();
            Logger.LogDebug("{ScanType} - Fetching hosts.", ScanType);
            hosts = await GetHosts(client, cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error scanning {ScanType} for IP {IPAddress}", ScanType, ipAddress);
            return Result.Fail($"Error during {ScanType} scanning: {ex.Message}");
        }
        finally
        {
            // Always retract api and logout
            await DisconnectSession(ipAddress, client, cancellationToken);
        }

        // Reaching this point means all three fetches succeeded, since the catch returns.
        // Exceptions thrown while mapping are likewise turned into failed results.
        try
        {
            Logger.LogDebug("{ScanType} - Esxi: Mapping {count} datastores.", ScanType, dataStores?.Count ?? 0);
            var mappedDataStores = BaseVCenterClient.MapDataStores(dataStores);
            Logger.LogDebug("{ScanType} - Esxi: Mapping {count} vms.", ScanType, vms?.Count ?? 0);
            var mappedVms = MapVms(vms, arpTable, ipv4AndMasksOfScanServerInterfaces);
            Logger.LogDebug("{ScanType} - Esxi: Mapping {count} hosts.", ScanType, hosts?.Count ?? 0);
            // Hosts are mapped last because they take the mapped datastores and VMs as input.
            var mappedHosts = BaseVCenterClient.MapHosts(hosts, mappedDataStores, mappedVms);

            var scannedHost = SelectScannedHost(mappedHosts, ipAddress);

            if (scannedHost.IsFailed)
            {
                Logger.LogWarning(
                    "{ScanType} - No host returned for IP {IPAddress} (datastores={DsCount}, vms={VmCount}). Scan incomplete.",
                    ScanType, ipAddress, dataStores?.Count ?? 0, vms?.Count ?? 0);
            }

            return scannedHost;
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error mapping data {ScanType} for IP {IPAddress}", ScanType, ipAddress);
            return Result.Fail($"Error during {ScanType} while mapping data: {ex.Message}");
        }
    }

    /// <summary>
    /// Takes the first host in the dictionary's enumeration order, and uses the IP only in the
    /// failure message. An empty dictionary, for example when the API returned no hosts, gives a
    /// failed result.
    /// </summary>
    internal static Result<Esxi> SelectScannedHost(IReadOnlyDictionary<string, Esxi> mappedHosts, IPAddress ipAddress)
    {
        var host = mappedHosts.Select(x => x.Value).FirstOrDefault();
        return host == null
            ? Result.Fail<Esxi>($"No ESXi host information was returned for {ipAddress}. The scan was incomplete.")
            : Result.Ok(host);
    }
}
