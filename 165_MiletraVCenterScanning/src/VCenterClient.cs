/*
 * Scans a vCenter server over its SOAP API and turns what it finds into a domain VCenter object.
 * Scan points the shared HttpClient at the target address and opens a session through the base
 * class. It then fetches datastores, VMs (after building an ARP table), hosts, folders, storage
 * pods, clusters, datacenters, product info and the server hostname in turn, checking for
 * cancellation between steps. The session is disconnected before any mapping starts, so mapping
 * works only on lists already fetched. Errors in the fetch phase or the mapping phase are logged
 * and returned as failed Results.
 */
using Miletra.FluentResults;
using Miletra.VCenterScanning.Domain;
using Miletra.VCenterScanning.Interfaces;
using Miletra.VCenterScanning.Vim;
using Miletra.VCenterScanning.Vim.Model;
using Datastore = Miletra.VCenterScanning.Vim.Model.Datastore;
using Folder = Miletra.VCenterScanning.Vim.Model.Folder;
using VirtualMachine = Miletra.VCenterScanning.Vim.Model.VirtualMachine;
using Microsoft.Extensions.Logging;
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.VCenterScanning
{
    public class VCenterClient : BaseVCenterClient, IVCenterClient
    {
        // VirtualCenter advanced settings that describe the server itself.
        internal const string FqdnOptionKey = "VirtualCenter.FQDN";
        internal const string InstanceNameOptionKey = "VirtualCenter.InstanceName";

        // Standard maximum length of a hostname as defined by RFC 1035.
        internal const int MaxHostnameLength = 253;

        /// <summary>
        /// ResolveHostname walks these keys in array order, so the FQDN setting wins and the
        /// instance name is only a fallback.
        /// </summary>
        private static readonly string[] HostnameOptionKeys =
        [
            FqdnOptionKey,
            InstanceNameOptionKey
        ];

        /// <summary>
        /// Scan overwrites BaseAddress on every call, so one client instance targets whichever
        /// server was scanned last.
        /// </summary>
        private HttpClient m_httpClient;

        public VCenterClient(HttpClient httpClient, ILogger<VCenterClient> logger, IIpAddressDataProvider ipAddressDataProvider, IArpProvider arpProvider) : base(logger, ipAddressDataProvider, arpProvider, "vCenter")
        {
            m_httpClient = httpClient;
        }

        /// <summary>
        /// Runs in two phases. First it fetches everything while the session is open. Then it maps
        /// the fetched lists offline, in dependency order: datastores and VMs, then hosts that
        /// reference them, then clusters and datacenters that reference those dictionaries.
        /// </summary>
        public async Task<Result<Domain.VCenter>> Scan(IPAddress ipAddress, string username, string password, List<Ipv4AndMask> ipv4AndMasksOfScanServerInterfaces = null, bool writeXmlResponseToFile = false, CancellationToken cancellationToken = default, bool fetchMinimalProperties = false)
        {
            // Set connection info, then connect.
            m_httpClient.BaseAddress = new Uri($"https://{ipAddress}/");

            var sessionResult = await SetupConnection(m_httpClient, username, password, writeXmlResponseToFile, fetchMinimalProperties, cancellationToken).ConfigureAwait(false);
            // A failed login or connection returns its own errors unchanged, and no fetch is
            // attempted.
            if (sessionResult.IsFailed)
            {
                return Result.Fail<Domain.VCenter>(sessionResult.Errors);
            }

            // This check sits outside the try block, so cancellation here propagates to the caller
            // as an exception rather than becoming a failed Result.
            cancellationToken.ThrowIfCancellationRequested();

            var client = sessionResult.Value;

            IList<Datastore> dataStores;
            IList<VirtualMachine> vms;
            IList<Folder> folderStructure;
            IList<HostSystem> hosts;
            IList<StoragePod> datastoreClusters;
            IList<ClusterComputeResource> hostClusters;
            IList<Datacenter> dataCenters;
            VmwareProductInfo productInfo;
            String hostname;

            List<IpMacInfo> arpTable;

            try
            {
                // Make all vim client calls.
                // Fetch the data stores on the vcenter.
                Logger.LogDebug("{ScanType} - Fetching data store.", ScanType);
                dataStores = await GetDataStores(client, cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                // Fetch virtual machine on the vcenter.
                Logger.LogDebug("{ScanType} - Fetching virtual machines.", ScanType);
                // The same ARP table is passed to GetVms and later to MapVms, so both phases see
                // one snapshot.
                arpTable = CreateArpTable();

                cancellationToken.ThrowIfCancellationRequested();

                vms = await GetVms(client, arpTable, ipv4AndMasksOfScanServerInterfaces, cancellationToken).ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();

                // Fetch hosts on the vcenter.
                Logger.LogDebug("{ScanType} - Fetching hosts.", ScanType);
                hosts = await GetHosts(client, cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                // Fetch folder structure.
                Logger.LogDebug("{ScanType} - Fetching folder structure.", ScanType);
                folderStructure = await GetFolderStructure(client, cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                // Fetch storage pods on the vcenter.
                Logger.LogDebug("{ScanType} - Fetching storage pods.", ScanType);
                datastoreClusters = await client.FindEntities<StoragePod>(cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                // Fetch cluster resouces on the vcenter.
                Logger.LogDebug("{ScanType} - Fetching cluster resources.", ScanType);
                hostClusters = await client.FindEntities<ClusterComputeResource>(cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                // Fetch datacenters on the vcenter.
                Logger.LogDebug("{ScanType} - Fetching datacenters.", ScanType);
                dataCenters = await client.FindEntities<Datacenter>(cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                // fetch about info.
                Logger.LogDebug("{ScanType} - Fetching about info.", ScanType);
                // A missing ServiceContent passes null into MapAboutInfo rather than throwing
                // here.
                productInfo = MapAboutInfo(client.ServiceContent?.About);

                Logger.LogDebug("{ScanType} - Fetching server host name.", ScanType);
                // Can yield null when neither advanced setting holds a usable name; the response
                // then carries a null FullHostName.
                hostname = await ResolveHostname(client, Logger, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // The catch also takes the OperationCanceledException thrown by the checks inside
                // the try block, so cancellation during fetching ends as a failed Result. The
                // session is still disconnected by the finally block.
                Logger.LogError(ex, "Error scanning {ScanType} for IP {IPAddress}", ScanType, ipAddress);
                return Result.Fail("Error during " + ScanType + " scanning: " + ex.Message);
            }
            finally
            {
                // Disconnect the vim client.
                await DisconnectSession(ipAddress, client, cancellationToken);
            }

            Domain.VCenter response;

            try
            {
                // Any fetched list may be null, so counts fall back to 0; the map methods handle
                // null on their own.
                Logger.LogDebug("{ScanType} - Mapping {count} data stores.", ScanType, dataStores?.Count ?? 0);
                var dataStoreDict = MapDataStores(dataStores);

                Logger.LogDebug("{ScanType} - Mapping {count} vms.", ScanType, vms?.Count ?? 0);
                var vmsDict = MapVms(vms, arpTable, ipv4AndMasksOfScanServerInterfaces);

                Logger.LogDebug("{ScanType} - Mapping {count} hosts.", ScanType, hosts?.Count ?? 0);
                // Hosts are linked to the already built datastore and VM dictionaries, so those
                // two must be mapped first.
                var hostsDict = MapHosts(hosts, dataStoreDict, vmsDict);

                Logger.LogDebug("{ScanType} - Mapping {count} folders.", ScanType, folderStructure?.Count ?? 0);
                var folderDict = MapFolderStructure(folderStructure);

                Logger.LogDebug("{ScanType} - Mapping {count} datastore clusters.", ScanType, datastoreClusters?.Count ?? 0);
                var dataStoreClustersDict = MapDatastoreClusters(datastoreClusters, dataStoreDict);

                Logger.LogDebug("{ScanType} - Mapping {count} host clusters.", ScanType, hostClusters?.Count ?? 0);
                var hostClustersDict = MapHostClusters(hostClusters, hostsDict);

                Logger.LogDebug("{ScanType} - Mapping {count} data centers.", ScanType, dataCenters?.Count ?? 0);
                // Datacenters draw on every dictionary built above, so this step must come last.
                var dataCentersDict = MapDataCenters(dataCenters, dataStoreDict, dataStoreClustersDict, folderDict, hostsDict, hostClustersDict, Logger, ScanType);

                response = new Domain.VCenter { FullHostName = hostname, ProductInfo = productInfo, Datacenters = dataCentersDict.Select(x => x.Value).ToList() };
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error mapping data {ScanType} for IP {IPAddress}", ScanType, ipAddress);
                return Result.Fail("Error during " + ScanType + " while mapping data: " + ex.Message);
            }

            return Result.Ok(response);
        }

        internal static async Task<String> ResolveHostname(IVimClient client, ILogger logger = null, CancellationToken cancellationToken = default)
        {
            foreach (var optionKey in HostnameOptionKeys)
            {
                // The interface's default QueryOption returns null, so clients that do not
                // override it skip every key without logging.
                var value = await client.QueryOption(optionKey, cancellationToken).ConfigureAwait(false);

                if (IsUsableHostname(value))
                {
                    return Normalize(value);
                }

                // A null value means the setting is absent, so only present but rejected values
                // are logged.
                if (value is not null)
                {
                    logger?.LogDebug("Advanced setting '{OptionKey}' holds an unusable value and was ignored.", optionKey);
                }
            }

            return null;
        }

        /// <summary>
        /// Applies the same trims that IsUsableHostname checks against, so the returned string is
        /// exactly the form that was validated.
        /// </summary>
        private static String Normalize(String hostname)
        {
            return hostname.Trim().TrimEnd('.');
        }

        /// <summary>
        /// Rejects blank, overlong, non-ASCII, localhost and IP-literal values. All-digit names
        /// such as "10" also parse as IPv4 addresses and are rejected.
        /// </summary>
        internal static Boolean IsUsableHostname(String hostname)
        {
            if (String.IsNullOrWhiteSpace(hostname))
            {
                return false;
            }

            var value = hostname.Trim();

            // The length is measured before trailing dots are removed, so a trailing dot counts
            // toward the 253 limit.
            if (value.Length > MaxHostnameLength)
            {
                return false;
            }

            // Only ASCII letters, digits, hyphen, dot and underscore pass. Inner spaces and the
            // colons of IPv6 addresses fail here.
            if (!value.All(c => Char.IsAsciiLetterOrDigit(c) || c is '-' or '.' or '_'))
            {
                return false;
            }

            var trimmed = value.TrimEnd('.');

            // Catches inputs made only of dots, such as "...", which pass the character check.
            if (trimmed.Length == 0)
            {
                return false;
            }

            // Covers both "localhost" and names like "localhost.localdomain", in any letter case.
            if (trimmed.Equals("localhost", StringComparison.OrdinalIgnoreCase) || trimmed.StartsWith("localhost.", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // IP addresses are not hostnames.
            return !IPAddress.TryParse(trimmed, out _);
        }

        /// <summary>
        /// A null input gives an empty dictionary. Clusters that map to null are dropped, and of
        /// entries sharing an InternalKey only the first is kept. Lookups on the result ignore
        /// case.
        /// </summary>
        private static Dictionary<string, DatastoreCluster> MapDatastoreClusters(IList<StoragePod> datastoreClusters, IReadOnlyDictionary<string, Domain.Datastore> datastores)
        {
            return datastoreClusters?
                .Select(x => MapDatastoreCluster(x, datastores))
                .Where(x => x != null)
                .DistinctBy(x => x?.InternalKey)
                .ToDictionary(x => x?.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? [];
        }

        /// <summary>
        /// Follows the same rules as the datastore cluster map, resolving member hosts through the
        /// supplied host dictionary.
        /// </summary>
        private static Dictionary<string, EsxiCluster> MapHostClusters(IList<ClusterComputeResource> hostClusters, IReadOnlyDictionary<string, Esxi> hosts)
        {
            return hostClusters?
                .Select(x => MapEsxiCluster(x, hosts))
                .Where(x => x != null)
                .DistinctBy(x => x?.InternalKey)
                .ToDictionary(x => x?.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? [];
        }

        /// <summary>
        /// Keyed by Name instead of InternalKey, and datacenters with a null Name are dropped. Only
        /// the dictionary's values reach the response.
        /// </summary>
        private static Dictionary<string, DataCenter> MapDataCenters(IList<Datacenter> dataCenters, IReadOnlyDictionary<string, Domain.Datastore> datastores, Dictionary<string, DatastoreCluster> datastoreClusters, Dictionary<string, List<Domain.Folder>> folderStructure, Dictionary<string, Esxi> hosts, Dictionary<string, EsxiCluster> hostClusters, ILogger logger, string scanType)
        {
            return dataCenters?
                .Select(x => MapDatacenter(x, datastores, datastoreClusters, folderStructure, hosts, hostClusters, logger, scanType))
                .Where(x => x != null && x.Name != null)
                .DistinctBy(x => x?.Name)
                .ToDictionary(x => x?.Name, x => x, StringComparer.InvariantCultureIgnoreCase) ?? [];
        }
    }
}
