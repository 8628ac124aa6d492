/*
 * Connects to a vCenter endpoint through VimClient, fetches folders, virtual machines, datastores
 * and hosts as raw model objects, and maps them into domain objects held in case-insensitive
 * dictionaries keyed by managed object reference values. A derived scanner is expected to call
 * SetupConnection first, then the Get methods, then the Map methods. It then builds datacenters
 * from the results and ends with DisconnectSession. Mapping has an order: MapDataStores and MapVms
 * must run before MapHosts, because hosts are linked to datastores and VMs by looking them up in
 * those dictionaries. MapFolderStructure produces the parent-to-children map that MapDatacenter
 * walks to find each datacenter's hosts and clusters. Logger, ScanType, the ARP provider and the
 * IP lookup provider are shared by every step.
 */
using Miletra.FluentResults;
using Miletra.VCenterScanning.Domain;
using Miletra.VCenterScanning.Extensions;
using Miletra.VCenterScanning.Interfaces;
using Miletra.VCenterScanning.Vim;
using Miletra.VCenterScanning.Vim.Model;
using Microsoft.Extensions.Logging;
using System.Net;
using Miletra.VCenterScanning;
using Folder = Miletra.VCenterScanning.Vim.Model.Folder;
using VirtualMachine = Miletra.VCenterScanning.Vim.Model.VirtualMachine;
using Datastore = Miletra.VCenterScanning.Vim.Model.Datastore;

namespace Miletra.VCenterScanning;

/// <summary>
/// Holds no connection state of its own; each VimClient is created by SetupConnection and passed
/// back in by the caller for the fetch and disconnect calls.
/// </summary>
public abstract class BaseVCenterClient
{
    /// <summary>
    /// SetMacAndIp compares a VM's Fqdn to this value, ignoring case. On a match it skips the
    /// name-based IP lookup and treats the lookup result as empty.
    /// </summary>
    private const string VirtualMachineEmptyFqdn = "None.None";

    /// <summary>
    /// SetupConnection compares an exception message to this text, ignoring case. Only an exact
    /// match lowers the log level to Warning; any other wording, even a longer message containing
    /// this text, is logged as Error.
    /// </summary>
    private const string LoginErrorMessage =
        "Cannot complete login due to an incorrect user name or password.";

    protected readonly ILogger Logger;
    protected readonly IIpAddressDataProvider IpAddressDataProvider;
    /// <summary>
    /// Read only by CreateArpTable, so the ARP table is fetched once per call and passed explicitly
    /// to the VM mapping methods.
    /// </summary>
    private readonly IArpProvider _arpProvider;

    protected BaseVCenterClient(ILogger logger,
        IIpAddressDataProvider ipAddressDataProvider,
        IArpProvider arpProvider,
        string scanType)
    {
        _arpProvider = arpProvider;
        Logger = logger;
        IpAddressDataProvider = ipAddressDataProvider;
        ScanType = scanType;
    }

    /// <summary>
    /// Passed into every VimClient that SetupConnection creates, so it must be assigned before
    /// SetupConnection is called to affect that connection.
    /// </summary>
    public TestXmlResponse TestXmlResponse { get; set; }

    /// <summary>
    /// Prefixes every log message and the failure text returned by SetupConnection, so output from
    /// different scan kinds can be told apart.
    /// </summary>
    public string ScanType { get; }

    /// <summary>
    /// Returns a connected, logged-in client, or a failed Result carrying the error text. Every
    /// exception from Connect or Login is caught, including cancellation, so callers must check the
    /// Result rather than rely on an exception.
    /// </summary>
    protected async Task<Result<VimClient>> SetupConnection(HttpClient httpClient,
        string username,
        string password,
        bool writeXmlResponseToFile = false,
        bool fetchMinimalProperties = false,
        CancellationToken cancellationToken = default)
    {
        // UseMinimalPropertySet is set before Connect so that every later FindEntities call on
        // this client uses the chosen property set.
        var client = new VimClient(httpClient, Logger, writeXmlResponseToFile, TestXmlResponse)
        {
            UseMinimalPropertySet = fetchMinimalProperties
        };

        try
        {
            Logger.LogDebug("{ScanType} - Connecting to {@Url}", ScanType, httpClient.BaseAddress);
            // Connect must complete before Login; if Connect throws, Login is never attempted and
            // the same catch block reports the failure.
            await client.Connect(cancellationToken).ConfigureAwait(false);
            Logger.LogDebug("{ScanType} - Connection successful.", ScanType);

            Logger.LogDebug("{ScanType} - Logging in with '{@Username}'.", ScanType, username);
            await client.Login(username, password, cancellationToken).ConfigureAwait(false);
            Logger.LogDebug("{ScanType} - Login successful.", ScanType);
        }
        catch (Exception ex)
        {
            // A rejected user name or password is logged as a warning; all other failures, such as
            // network or TLS errors, are logged as errors with the exception attached.
            Logger.Log(
                ex.Message.Equals(LoginErrorMessage, StringComparison.OrdinalIgnoreCase)
                    ? LogLevel.Warning
                    : LogLevel.Error, ex, "{ScanType} - Error connecting to {IPAddress}: {ExMessage}", ScanType,
                httpClient.BaseAddress, ex.Message);
            return Result.Fail($"{ScanType} - Error connecting to {httpClient.BaseAddress}: {ex.Message}");
        }

        return Result.Ok(client);
    }

    /// <summary>
    /// Builds IpMacInfo entries from the provider's key/value pairs, passing each pair's Value as
    /// the first constructor argument and its Key as the second. The result feeds both MapVms and
    /// the ARP fallbacks in MapVirtualMachine and SetMacAndIp.
    /// </summary>
    protected List<IpMacInfo> CreateArpTable()
    {
        Logger.LogDebug("{ScanType} - Fetching ARP table.", ScanType);
        return _arpProvider.GetIpInfo()
            .Select(x => new IpMacInfo(x.Value, x.Key))
            .ToList();
    }

    /// <summary>
    /// Returns the flat list of Folder entities exactly as the client delivers them; the
    /// parent-to-children map is built separately by MapFolderStructure.
    /// </summary>
    protected async Task<IList<Folder>> GetFolderStructure(
        IVimClient client,
        CancellationToken cancellationToken = default)
    {
        Logger.LogDebug("{ScanType} - Fetching folders.", ScanType);
        var folders = await client.FindEntities<Folder>(cancellationToken).ConfigureAwait(false);

        return folders;
    }

    /// <summary>
    /// Null input yields an empty dictionary, and FolderStructure then returns an empty map.
    /// Folders that map to null are dropped. When several folders share an InternalKey, only the
    /// first is kept before they are keyed case-insensitively.
    /// </summary>
    protected Dictionary<string, List<Domain.Folder>> MapFolderStructure(IList<Folder> folders)
    {
        var foldersToMap = folders
            ?.Select(MapFolder)
            .Where(x => x is not null)
            .DistinctBy(x => x?.InternalKey)
            .ToDictionary(x => x?.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? [];

        Logger.LogDebug("{ScanType} - Generating folder structure.", ScanType);
        return FolderStructure(foldersToMap);
    }

    /// <summary>
    /// Fetches every VirtualMachine entity; the ARP table and subnet list are applied later, in
    /// MapVms.
    /// </summary>
    protected async Task<IList<VirtualMachine>> GetVms(IVimClient client,
        List<IpMacInfo> arpTable,
        List<Ipv4AndMask> ipv4AndMasks,
        CancellationToken cancellationToken = default)
    {
        Logger.LogDebug("{ScanType} - Fetching VMs.", ScanType);
        var vms = await client.FindEntities<VirtualMachine>(cancellationToken).ConfigureAwait(false);

        return vms;
    }

    /// <summary>
    /// Maps each VM using the ARP table and the scan server's subnets. VMs that map to null or have
    /// an empty InternalKey are dropped, for example those without a summary, and only the first VM
    /// per key is kept. Null input gives an empty dictionary.
    /// </summary>
    protected Dictionary<string, Domain.VirtualMachine> MapVms(IList<VirtualMachine> vms,
        List<IpMacInfo> arpTable,
        List<Ipv4AndMask> ipv4AndMasks)
    {
        return vms?
                .Select(x => MapVirtualMachine(x, arpTable, ipv4AndMasks))
                .Where(x => x is not null && !string.IsNullOrEmpty(x.InternalKey))
                .DistinctBy(x => x.InternalKey)
                .ToDictionary(x => x.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ??
               new Dictionary<string, Domain.VirtualMachine>();
    }

    /// <summary>
    /// Fetches every Datastore entity; conversion to domain objects happens in MapDataStores.
    /// </summary>
    protected async Task<IList<Datastore>> GetDataStores(IVimClient client, CancellationToken cancellationToken = default)
    {
        Logger.LogDebug("{ScanType} - Fetching datastores.", ScanType);
        var dataStores = await client.FindEntities<Datastore>(cancellationToken).ConfigureAwait(false);

        return dataStores;
    }

    /// <summary>
    /// Datastores with no InternalKey are excluded; MapDatastore assigns a key only when a summary
    /// is present. The first datastore per key wins, and null input gives an empty dictionary.
    /// </summary>
    protected static Dictionary<string, Domain.Datastore> MapDataStores(IList<Datastore> dataStores)
    {
        return dataStores?
                .Select(MapDatastore)
                .Where(x => x is not null && x.InternalKey is not null)
                .DistinctBy(x => x?.InternalKey)
                .ToDictionary(x => x?.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ??
               new Dictionary<string, Domain.Datastore>();
    }

    /// <summary>
    /// Fetches every HostSystem entity; conversion happens in MapHosts.
    /// </summary>
    protected async Task<IList<HostSystem>> GetHosts(IVimClient client, CancellationToken cancellationToken = default)
    {
        Logger.LogDebug("{ScanType} - Fetching hosts.", ScanType);
        var hosts = await client.FindEntities<HostSystem>(cancellationToken).ConfigureAwait(false);

        return hosts;
    }

    /// <summary>
    /// Needs the datastore and VM dictionaries built first, because MapEsxi attaches each host's
    /// datastores and VMs by looking up its references in them. References that are not found are
    /// silently left out. The first host per InternalKey is kept.
    /// </summary>
    protected static Dictionary<string, Domain.Esxi> MapHosts(IList<HostSystem> hosts,
        IReadOnlyDictionary<string, Domain.Datastore> dataStores,
        IReadOnlyDictionary<string, Domain.VirtualMachine> allVms)
    {
        return hosts?
                .Select(x => MapEsxi(x, dataStores, allVms))
                .Where(x => x is not null)
                .DistinctBy(x => x?.InternalKey)
                .ToDictionary(x => x?.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ??
               new Dictionary<string, Domain.Esxi>();
    }

    /// <summary>
    /// Fills dcDsClusters with every datastore cluster that holds at least one of this datacenter's
    /// datastores, and fills dcDataStores with the datacenter's datastores that belong to no
    /// cluster. Example: the datacenter references ds-1, ds-2 and ds-3, and one pod holds ds-2. The
    /// pod goes into dcDsClusters, while ds-1 and ds-3 go into dcDataStores.
    /// </summary>
    private static void GetDataStoresFromCluster(IReadOnlyDictionary<string, Domain.Datastore> datastores,
        Dictionary<string, Domain.DatastoreCluster> datastoreClusters,
        Datacenter dc,
        List<Domain.Datastore> dcDataStores,
        List<Domain.DatastoreCluster> dcDsClusters)
    {
        // Without a datastore dictionary no references can be resolved, so both output lists stay
        // empty, including the cluster list.
        if (datastores is null)
            return;

        // Keys of datastores inside any cluster across all datacenters; used to keep clustered
        // datastores out of the standalone list.
        var dcDsInDsClusters = datastoreClusters
            .Values
            .SelectMany(x => x.Datastores)
            .Select(x => x.InternalKey)
            .ToArray();

        // Resolves this datacenter's datastore references through the dictionary, skipping null
        // references and keys that were never mapped.
        var allDatastores = dc.Datastore?
                                .Where(x => x.Value is not null
                                            && datastores.ContainsKey(x.Value))
                                .Select(x => datastores[x.Value])
                                .ToList() ??
                            [];

        foreach (var ds in datastoreClusters
                     .Values)
        {
            // Membership is tested on Domain.Datastore objects rather than keys. A cluster
            // therefore counts only if its datastore objects compare equal to those taken from the
            // same dictionary, which is what MapDatastoreCluster produces when given that
            // dictionary.
            var dsInDc = ds.Datastores.Where(ds => allDatastores.Contains(ds)).ToList();
            if (dsInDc.Count > 0)
            {
                dcDsClusters.Add(ds);
            }
        }

        // The cluster exclusion ignores case, matching the case-insensitive dictionaries that the
        // keys came from.
        dcDataStores.AddRange(dc.Datastore?.Where(x => x.Value is not null
                                                       && datastores.ContainsKey(x.Value)
                                                       && !dcDsInDsClusters.Contains(x.Value,
                                                           StringComparer.InvariantCultureIgnoreCase))
                                  .Select(x => datastores[x.Value]) ??
                              Array.Empty<Domain.Datastore>());
    }

    /// <summary>
    /// Returns null for a null datacenter. Otherwise it collects datastores and clusters, then
    /// locates the datacenter's host folder among the folders registered under the datacenter's
    /// MoRef. Hosts and host clusters are gathered only from that folder's subtree. If the MoRef or
    /// the host folder is not found, a warning is logged and the datacenter is returned with
    /// datastores but no hosts or clusters.
    /// </summary>
    protected static Domain.DataCenter MapDatacenter(Datacenter dc,
        IReadOnlyDictionary<string, Domain.Datastore> datastores,
        Dictionary<string, Domain.DatastoreCluster> datastoreClusters,
        Dictionary<string, List<Domain.Folder>> folderStructure,
        Dictionary<string, Domain.Esxi> hosts,
        Dictionary<string, Domain.EsxiCluster> hostClusters,
        ILogger logger,
        string scanType)
    {
        if (dc is null) return null;

        var dcDataStores = new List<Domain.Datastore>();
        var dcDsClusters = new List<Domain.DatastoreCluster>();
        // With no cluster dictionary, every resolvable datastore of the datacenter counts as
        // standalone.
        if (datastoreClusters is null)
        {
            if (datastores is not null)
                dcDataStores.AddRange(dc.Datastore?.Where(x => x.Value is not null
                                                               && datastores.ContainsKey(x.Value))
                                          .Select(x => datastores[x.Value]) ??
                                      Array.Empty<Domain.Datastore>());
        }
        else
        {
            GetDataStoresFromCluster(datastores, datastoreClusters, dc, dcDataStores, dcDsClusters);
        }

        Domain.Folder dataCenterFolder = null;
        // folderStructure has an entry for the datacenter's MoRef only because
        // AddFolderStructureForSubFolders registers every child entity id, not only folder ids.
        // The entry lists the folders whose ParentId is the datacenter.
        if (dc.MoRef?.Value is not null && folderStructure.TryGetValue(dc.MoRef.Value, out var dcFolders))
        {
            foreach (var fds in dcFolders)
            {
                // Only the child folder whose key equals the datacenter's HostFolder reference is
                // used; VM, datastore and network folders are ignored here.
                if (!string.Equals(fds.InternalKey, dc.HostFolder?.Value, StringComparison.InvariantCultureIgnoreCase))
                    continue;

                dataCenterFolder = fds;
                break;
            }

            if (dataCenterFolder is null)
            {
                logger.LogWarning(
                    "{ScanType} - Datacenter '{DcName}' ({DcMoRef}): HostFolder '{HostFolder}' not found among {FolderCount} registered child folder(s). Datacenter will have 0 hosts and 0 clusters.",
                    scanType, dc.Name, dc.MoRef.Value, dc.HostFolder?.Value, dcFolders.Count);
            }
        }
        else
        {
            logger.LogWarning(
                "{ScanType} - Datacenter '{DcName}' ({DcMoRef}): MoRef not registered in folder structure. Datacenter will have 0 hosts and 0 clusters.",
                scanType, dc.Name, dc.MoRef?.Value);
        }

        var dcHosts = new List<Domain.Esxi>();
        var dcHostClusters = new List<Domain.EsxiCluster>();
        if (dataCenterFolder is not null)
        {
            // Includes the host folder itself and all nested folders, so hosts placed in
            // subfolders are found.
            var treeFolders = GetAllFoldersFromTree(dataCenterFolder, folderStructure).ToList();

            // Collects ids listed under the ComputeResource child type. A host is included when
            // its ParentFolder equals one of these ids; hosts whose parent is a
            // ClusterComputeResource are not matched here and are reached through dcHostClusters
            // instead.
            var computeResourceIds = treeFolders.SelectMany(f => f.GetChildEntities("ComputeResource")).ToList();

            dcHosts.AddRange(hosts.Values
                .Where(h => computeResourceIds.Any(cr =>
                    string.Equals(h.ParentFolder, cr, StringComparison.InvariantCultureIgnoreCase))));

            var clusterComputeResourceIds = treeFolders.SelectMany(f => f.GetChildEntities("ClusterComputeResource"));
            dcHostClusters.AddRange(hostClusters.Values.Where(hc =>
                clusterComputeResourceIds.Any(ccr =>
                    string.Equals(hc.InternalKey, ccr, StringComparison.InvariantCultureIgnoreCase))));
        }

        var dataCenter = new Domain.DataCenter
        {
            InternalKey = dc.MoRef?.Value ?? Guid.NewGuid().ToString(),
            Name = dc.Name
        };
        dataCenter.Datastores.AddRange(dcDataStores);
        dataCenter.DatastoreClusters.AddRange(dcDsClusters);
        dataCenter.Hosts.AddRange(dcHosts);
        dataCenter.HostClusters.AddRange(dcHostClusters);

        return dataCenter;
    }

    /// <summary>
    /// Returns the folder and every folder beneath it, children before parents, with the starting
    /// folder last. Example: host folder H with children A and B, where A contains C, yields C, A,
    /// B, H. A folder with no entry in folderStructure yields only itself; FolderStructure
    /// registers every folder key, usually with an empty list for leaves.
    /// </summary>
    private static IEnumerable<Domain.Folder> GetAllFoldersFromTree(Domain.Folder folder,
        Dictionary<string, List<Domain.Folder>> folderStructure)
    {
        if (!folderStructure.TryGetValue(folder.InternalKey, out var childFolders))
            return [folder];

        return childFolders
            .SelectMany(cf => GetAllFoldersFromTree(cf, folderStructure))
            .Append(folder);
    }

    /// <summary>
    /// A datastore without a summary gets no InternalKey, no disk entry and no state flags; only
    /// the info fields are filled, and MapDataStores then drops it if the key is still null.
    /// </summary>
    private static Domain.Datastore MapDatastore(Datastore ds)
    {
        if (ds is null) return null;

        Domain.Datastore datastore = new();
        var summary = ds.Summary;
        var info = ds.Info;
        if (summary is not null)
        {
            // The summary's datastore reference becomes the key that hosts, datacenters and
            // datastore clusters use to find this datastore.
            datastore.InternalKey = summary.Datastore?.Value ?? Guid.NewGuid().ToString();
            datastore.Uncommitted = summary.Uncommitted;
            datastore.Accessible = summary.Accessible;
            datastore.MultipleHostAccess = summary.MultipleHostAccess;
            datastore.Type = summary.Type;
            datastore.MaintenanceMode = summary.MaintenanceMode;
            // Name, URL, capacity and free space are stored as a single VmwareDisk entry in the
            // datastore's Disks list.
            datastore.Disks.Add(new VmwareDisk
            {
                Name = summary.Name,
                Url = summary.Url,
                TotalSpace = summary.Capacity,
                FreeSpace = summary.FreeSpace
            });
        }

        if (info is not null)
        {
            datastore.MaxFileSize = info.MaxFileSize;
            datastore.MaxVirtualDiskCapacity = info.MaxVirtualDiskCapacity;
            datastore.Timestamp = info.Timestamp;
        }

        return datastore;
    }

    /// <summary>
    /// Does nothing for an empty list. Otherwise it attaches all guest NICs and their non-blank
    /// MACs in upper case, and sets MacAddress to the first NIC's MAC, which may be null. It then
    /// picks the first NIC with an IPv4 address that passes the subnet test and uses that NIC's MAC
    /// and IP. Example: NICs in order nic0 (no subnet match), nic1 (match) and nic2 (match) give
    /// nic1's MAC and address.
    /// </summary>
    private static void LinkNetworkDevicesToVirtualMachine(
        Domain.VirtualMachine virtualMachine,
        List<Ipv4AndMask> ipv4AndMasksOfScanServerInterfaces,
        List<VmwareGuestNetwork> networkDevices)
    {
        if (networkDevices.Count == 0) return;

        virtualMachine.NetworkDevices.AddRange(networkDevices);

        virtualMachine.AssetMacAddresses.AddRange(networkDevices
            .Where(nd => !string.IsNullOrWhiteSpace(nd.Mac))
            .Select(nd => new AssetMacAddress {Mac = nd.Mac.ToUpperInvariant()}));

        virtualMachine.MacAddress = networkDevices.Select(x => x.Mac).FirstOrDefault();

        foreach (var networkDevice in networkDevices)
        {
            if (string.IsNullOrEmpty(networkDevice.IpAddress))
                continue;

            var ipAddress = networkDevice.IpAddress;
            // A NIC passes when FindIpAddressInSubnetOfIpAddresses returns non-null for it. A NIC
            // also passes, whatever its subnet, when the VM's current Ipv4Address is link-local
            // according to IsLinkLocal; in that case the first NIC with any IPv4 address wins.
            if (IPAddress.Parse(ipAddress).FindIpAddressInSubnetOfIpAddresses(ipv4AndMasksOfScanServerInterfaces) is null &&
                virtualMachine.Ipv4Address?.ToIpAddress()?.IsLinkLocal() != true)
                continue;

            virtualMachine.MacAddress = networkDevice.Mac;
            virtualMachine.Ipv4Address = ipAddress;
            // The first accepted NIC ends the search, so later matching NICs never replace it.
            break;
        }
    }

    /// <summary>
    /// Fills host name, domain, FQDN, tools state and guest NICs. It then runs two address steps in
    /// order: NIC selection by subnet, then a name lookup checked against the ARP table. The second
    /// step is used only when the first did not yield an address inside a scan server subnet.
    /// </summary>
    private void MapGuest(GuestInfo guest,
        Domain.VirtualMachine virtualMachine,
        List<Ipv4AndMask> ipv4AndMasksOfScanServerInterfaces,
        List<IpMacInfo> arpTable)
    {
        // guest.HostName takes precedence, even when blank. Only when it is null is the first
        // non-blank DNS host name from the IP stacks used.
        var hostName = guest.HostName ?? guest.IpStack.Where(x => !string.IsNullOrWhiteSpace(x.DnsConfig?.HostName))
            .Select(x => x.DnsConfig?.HostName)
            .FirstOrDefault();

        var fqdn = hostName;

        // guest.IpAddress is set first because LinkNetworkDevicesToVirtualMachine reads it for its
        // link-local test before possibly replacing it.
        virtualMachine.Ipv4Address = guest.IpAddress;

        if (!string.IsNullOrWhiteSpace(hostName))
        {
            // Only the label before the first dot is kept; for example, srv1.lab.local becomes
            // srv1.
            virtualMachine.HostName = hostName.Contains('.') ? hostName.Split('.')[0] : hostName;
        }

        if (string.Equals(virtualMachine.HostName, "localhost", StringComparison.InvariantCultureIgnoreCase))
        {
            virtualMachine.HostName = null;
        }

        // DomainName is everything after the first dot, or empty when there is no dot. Fqdn is set
        // only when that domain is non-blank. Example: srv1.lab.local gives DomainName lab.local
        // and Fqdn srv1.lab.local, while srv1 gives an empty DomainName and a null Fqdn.
        if (!string.IsNullOrWhiteSpace(fqdn) && !IPAddress.TryParse(fqdn, out _))
        {
            virtualMachine.DomainName = fqdn.Contains('.') ? fqdn.Split('.', 2)[1] : string.Empty;
            virtualMachine.Fqdn = !string.IsNullOrWhiteSpace(virtualMachine.DomainName) ? fqdn : null;
        }

        virtualMachine.ToolsVersion = guest.ToolsVersion;
        virtualMachine.ToolsStatus = guest.ToolsStatus?.ToString();
        virtualMachine.ToolsRunningStatus = guest.ToolsRunningStatus;
        virtualMachine.ToolsVersionStatus = guest.ToolsVersionStatus;

        var networkDevices = guest.Net?.Select(x => new VmwareGuestNetwork
            {
                Name = x.Network,
                Mac = x.MacAddress?.ToUpperInvariant(),
                DnsAddresses = x.DnsConfig?.IpAddress is not null
                    ? string.Join(",", x.DnsConfig.IpAddress)
                    : null,
                DomainName = x.DnsConfig?.DomainName,
                Ipv6Addresses = x.IpConfig?.IpAddress is not null
                    ? string.Join(",", x.IpConfig.IpAddress
                        .Where(x => x.IpAddress.Length > 15)
                        .Select(x => $"{x.IpAddress}/{x.PrefixLength}")
                        .ToArray())
                    : null,
                IpAddress = x.IpConfig?.IpAddress?.Where(x => x.IpAddress.Length <= 15)
                    .Select(x => x.IpAddress)
                    .FirstOrDefault(),
                SubnetMask = x.IpConfig?.IpAddress?.Where(x => x.IpAddress.Length <= 15)
                    .Select(x => x.PrefixLength.PrefixToSubnetmask())
                    .FirstOrDefault(),
                Ipv4DhcpEnabled = x.IpConfig?.Dhcp?.Ipv4?.Enable,
                Ipv6DhcpEnabled = x.IpConfig?.Dhcp?.Ipv6?.Enable,
                IsConnected = x.Connected
            })
            .ToList() ?? [];

        LinkNetworkDevicesToVirtualMachine(virtualMachine, ipv4AndMasksOfScanServerInterfaces, networkDevices);
        
        // Must run after NIC linking, since it first tests whether the address chosen there
        // already lies in a scan server subnet.
        SetMacAndIp(virtualMachine, ipv4AndMasksOfScanServerInterfaces, arpTable);
    }

    /// <summary>
    /// Leaves the VM unchanged when its Ipv4Address already lies in a scan server subnet. Otherwise
    /// it resolves the FQDN or host name through IpAddressDataProvider. If the resolved address
    /// appears in the ARP table by exact string match, the first matching entry's MAC and IP
    /// replace the VM's. When the lookup or the ARP search finds nothing, the earlier values stay.
    /// </summary>
    private void SetMacAndIp(Domain.VirtualMachine virtualMachine, List<Ipv4AndMask> ipv4AndMasksOfScanServerInterfaces, IEnumerable<IpMacInfo> arpTable)
    {
        bool macIpFound = virtualMachine.Ipv4Address?.ToIpAddress()
            ?.FindIpAddressInSubnetOfIpAddresses(ipv4AndMasksOfScanServerInterfaces) is not null;

        if (macIpFound)
            return;

        var ipAddressFromName = string.Equals(virtualMachine.Fqdn, VirtualMachineEmptyFqdn,
            StringComparison.InvariantCultureIgnoreCase)
            ? string.Empty
            : IpAddressDataProvider.GetIpAddressForFqdnOrHostName(virtualMachine.Fqdn ?? string.Empty,
                virtualMachine.HostName ?? string.Empty);

        if (string.IsNullOrWhiteSpace(ipAddressFromName))
        {
            return;
        }

        List<IpMacInfo> ipsInArpTable = arpTable.Where(x => x.IpAddress == ipAddressFromName).Distinct().ToList();
        if (ipsInArpTable.Count <= 0)
        {
            return;
        }

        virtualMachine.MacAddress = ipsInArpTable[0].MacAddress;
        virtualMachine.Ipv4Address = ipsInArpTable[0].IpAddress;
    }

    /// <summary>
    /// Guest OS id and full name come from the guest object whenever one exists, even if its fields
    /// are null, and from config otherwise. Config NIC MACs are read only when guest data produced
    /// no network devices.
    /// </summary>
    private static void MapConfig(GuestInfo? guest, VirtualMachineConfigInfo config, Domain.VirtualMachine virtualMachine)
    {
        virtualMachine.GuestId = guest != null ? guest.GuestId : config.GuestId;
        virtualMachine.GuestFullName = guest != null ? guest.GuestFullName : config.GuestFullName;
        virtualMachine.Version = config.Version;
        virtualMachine.ConfigName = config.Name ?? "-";
        virtualMachine.NumCpu = config.Hardware?.NumCPU;
        virtualMachine.Uuid = config.Uuid;
        virtualMachine.InstanceUuid = config.InstanceUuid;

        // Guest NIC data, when present, already set the MAC list and MacAddress, so the config
        // hardware is not used.
        if (virtualMachine.NetworkDevices.Count != 0)
            return;

        var nics = config.Hardware?.Device;
        if (nics is null)
            return;

        var assetMacAddresses = new List<AssetMacAddress>();

        foreach (var x in nics.OfType<VirtualEthernetCard>())
        {
            var mac = x?.MacAddress?.ToUpperInvariant();
            if (string.IsNullOrWhiteSpace(mac))
                continue;

            assetMacAddresses.Add(new AssetMacAddress {Mac = mac});
        }

        virtualMachine.AssetMacAddresses.AddRange(assetMacAddresses);
        // MacAddress becomes the first upper-cased config MAC, or null when no VirtualEthernetCard
        // has one, replacing any value set earlier.
        virtualMachine.MacAddress = assetMacAddresses.Select(x => x.Mac).FirstOrDefault();
    }

    /// <summary>
    /// Returns null for a null VM. Otherwise it maps runtime, snapshots, summary, guest and config
    /// in that order, because MapConfig reads NetworkDevices filled by the guest step. It then
    /// normalises the MAC and, when no IPv4 address is known, looks the MAC up in the ARP table.
    /// Without a summary the VM gets no InternalKey, and MapVms drops it.
    /// </summary>
    private Domain.VirtualMachine MapVirtualMachine(VirtualMachine vm,
        List<IpMacInfo> arpTable,
        List<Ipv4AndMask> ipv4AndMasksOfScanServerInterfaces = null)
    {
        if (vm is null) return null;

        var summary = vm.Summary;
        var guest = vm.Guest;
        var config = vm.Config;

        var virtualMachine = new Domain.VirtualMachine
        {
            EsxiKey = vm.Runtime?.Host?.Value,
            IsRunning = vm.Runtime?.PowerState.ToString(),
            IsVmWareGuest = true
        };
        
        if (vm.Snapshot is not null)
        {
            // Only the top-level entries of RootSnapshotList are mapped; nested child snapshots
            // are not walked. A missing creation time becomes DateTime.MinValue.
            virtualMachine.Snapshots.AddRange(vm.Snapshot.RootSnapshotList
                .Select(x => new Domain.Snapshot
                {
                    InternalKey = x.Snapshot?.Value ?? Guid.NewGuid().ToString(),
                    Name = x.Name,
                    CreateTime = x.CreateTime ?? DateTime.MinValue
                }));
        }

        if (summary is not null)
        {
            // This key is what hosts use to find the VM in the dictionary built by MapVms.
            virtualMachine.InternalKey = summary.Vm?.Value ?? Guid.NewGuid().ToString();
            virtualMachine.BootTime = summary.Runtime?.BootTime;
            virtualMachine.UnsharedStorage = summary.Storage?.Unshared;
            // Memory falls back to the configured hardware size when the summary has none.
            virtualMachine.MemorySizeMb = summary.Config?.MemorySizeMB ?? config?.Hardware?.MemoryMB;
            virtualMachine.NumEthernetCards = summary.Config?.NumEthernetCards;
            virtualMachine.NumVirtualDisks = summary.Config?.NumVirtualDisks;
        }

        if (guest is not null)
        {
            MapGuest(guest, virtualMachine, ipv4AndMasksOfScanServerInterfaces, arpTable);
        }

        if (config is not null)
        {
            MapConfig(guest, config, virtualMachine);
        }

        // A known MAC is upper-cased; otherwise the first non-blank guest NIC MAC is used.
        virtualMachine.MacAddress = !string.IsNullOrWhiteSpace(virtualMachine.MacAddress)
            ? virtualMachine.MacAddress.ToUpperInvariant()
            : virtualMachine.NetworkDevices?.Select(x => x.Mac).FirstOrDefault(x => !string.IsNullOrWhiteSpace(x));

        // The ARP lookup by MAC runs only when the table has entries, no IPv4 address was found by
        // the guest steps, and a MAC is known.
        if (arpTable.Count <= 0
            || !string.IsNullOrWhiteSpace(virtualMachine.Ipv4Address)
            || string.IsNullOrWhiteSpace(virtualMachine.MacAddress)) return virtualMachine;

        var info = IpMacInfo.GetIpInfo(arpTable, virtualMachine.MacAddress);

        if (info is null) return virtualMachine;

        virtualMachine.Ipv4Address = info.IpAddress;
        // A host name from the ARP entry is used only when guest data gave none.
        if (string.IsNullOrWhiteSpace(virtualMachine.HostName))
        {
            virtualMachine.HostName = info.HostName;
        }

        return virtualMachine;
    }

    /// <summary>
    /// Copies gateway and DNS settings, then appends physical, virtual and console NICs in that
    /// order, each tagged with its NetworkType. This order matters because MapEsxi takes the first
    /// physical NIC with a MAC as the host MAC. IPv6 addresses are joined as address/prefix pairs,
    /// or left null when there are none.
    /// </summary>
    private static void MapNetwork(HostNetworkInfo network, Domain.Esxi esxi)
    {
        esxi.DefaultGateway = network.IpRouteConfig?.DefaultGateway;

        if (network.DnsConfig is not null)
        {
            // DNS server addresses are joined with commas; a missing list gives an empty string
            // rather than null.
            esxi.DnsAddresses = string.Join(",", network.DnsConfig.Address?.Select(x => x.ToString()).ToArray() ?? []);
            esxi.DomainName = network.DnsConfig.DomainName;
            esxi.Dhcp = network.DnsConfig.Dhcp;
            esxi.Hostname = network.DnsConfig.HostName;
        }

        List<VmwareNetwork> networkDevices = [];
        if (network.Pnic.Count > 0)
        {
            networkDevices.AddRange(network.Pnic.Select(pNic =>
                new VmwareNetwork
                {
                    AssetId = null,
                    Name = pNic.Device,
                    Mac = pNic.Mac,
                    IpAddress = pNic.Spec?.Ip?.IpAddress,
                    SubnetMask = pNic.Spec?.Ip?.SubnetMask,
                    NetworkType = NetworkType.Physical,
                    Speed = pNic.LinkSpeed?.SpeedMb ?? 0,
                    Ipv6Addresses = pNic.Spec?.Ip?.IpV6Config?.IpV6Address.Count > 0
                        ? string.Join(",",
                            pNic.Spec?.Ip?.IpV6Config?.IpV6Address.Select(x => $"{x.IpAddress}/{x.PrefixLength}")
                                .ToArray() ?? [])
                        : null
                }));
        }

        if (network.Vnic.Count > 0)
        {
            networkDevices.AddRange(network.Vnic.Select(vNic => new VmwareNetwork
            {
                AssetId = null,
                Name = vNic.Device,
                Mac = vNic.Spec?.Mac,
                Mtu = vNic.Spec?.Mtu,
                IpAddress = vNic.Spec?.Ip?.IpAddress,
                SubnetMask = vNic.Spec?.Ip?.SubnetMask,
                NetworkType = NetworkType.Virtual,
                Ipv6Addresses = vNic.Spec?.Ip?.IpV6Config?.IpV6Address.Count > 0
                    ? string.Join(",",
                        vNic.Spec?.Ip?.IpV6Config?.IpV6Address.Select(x => $"{x.IpAddress}/{x.PrefixLength}")
                            .ToArray() ?? [])
                    : null
            }));
        }

        if (network.ConsoleVnic.Count > 0)
        {
            networkDevices.AddRange(network.ConsoleVnic.Select(cVnic => new VmwareNetwork
            {
                AssetId = null,
                Name = cVnic.Device,
                Mac = cVnic.Spec?.Mac,
                IpAddress = cVnic.Spec?.Ip?.IpAddress,
                SubnetMask = cVnic.Spec?.Ip?.SubnetMask,
                NetworkType = NetworkType.Console,
                Ipv6Addresses = cVnic.Spec?.Ip?.IpV6Config?.IpV6Address.Count > 0
                    ? string.Join(",",
                        cVnic.Spec?.Ip?.IpV6Config?.IpV6Address.Select(x => $"{x.IpAddress}/{x.PrefixLength}")
                            .ToArray() ?? [])
                    : null
            }));
        }

        if (networkDevices.Count > 0)
        {
            esxi.NetworkDevices.AddRange(networkDevices);
        }
    }

    /// <summary>
    /// The CPU package descriptions are joined with commas. Summary fields and BIOS data are copied
    /// only when a hardware summary exists, so BIOS fields stay unset without one. The serial
    /// number comes from any identifier whose key is servicetag or service tag, ignoring case; if
    /// several match, the last one wins.
    /// </summary>
    private static void MapHardware(HostHardwareInfo hardware, HostHardwareSummary? hardwareSummary, Domain.Esxi esxi)
    {
        var cpuPkg = hardware.CpuPkg;
        var cpuPkgDesc = string.Empty;
        if (cpuPkg.Count > 0)
        {
            cpuPkgDesc = string.Join(",", cpuPkg.Select(package => package.Description).ToArray());
        }

        if (hardwareSummary is not null)
        {
            esxi.Vendor = hardwareSummary.Vendor;
            esxi.Model = hardwareSummary.Model;
            esxi.Uuid = hardwareSummary.Uuid;
            esxi.MemorySize = hardwareSummary.MemorySize;
            esxi.CpuModel = hardwareSummary.CpuModel;
            esxi.CpuMhz = hardwareSummary.CpuMhz;
            // The package, core and thread counts are cast to int to fit the domain properties.
            esxi.NumCpuPackages = (int)hardwareSummary.NumCpuPkgs;
            esxi.CpuPackagesDescriptions = cpuPkgDesc;
            esxi.NumCpuCores = (int)hardwareSummary.NumCpuCores;
            esxi.NumCpuThreads = (int)hardwareSummary.NumCpuThreads;
            esxi.NumNics = hardwareSummary.NumNics;
            esxi.NumHbas = hardwareSummary.NumHBAs;

            esxi.BiosVersion = hardware.BiosInfo?.BiosVersion;
            esxi.BiosDate = hardware.BiosInfo?.ReleaseDate;
        }

        if (hardware.SystemInfo?.OtherIdentifyingInfo is not null)
        {
            foreach (var info in hardware.SystemInfo.OtherIdentifyingInfo)
            {
                if (string.Equals(info.IdentifierType.Key, "servicetag", StringComparison.InvariantCultureIgnoreCase)
                    || string.Equals(info.IdentifierType.Key, "service tag", StringComparison.InvariantCultureIgnoreCase))
                {
                    esxi.Serial = info.IdentifierValue;
                }
            }
        }
    }

    /// <summary>
    /// Returns null for a null host. Otherwise it builds the host from summary, config, hardware
    /// and runtime, and links datastores and VMs by key from dictionaries that must already be
    /// complete. Product info comes from the full config when present, and falls back to the config
    /// summary only when the full config is absent.
    /// </summary>
    private static Domain.Esxi MapEsxi(HostSystem host,
        IReadOnlyDictionary<string, Domain.Datastore> dataStores,
        IReadOnlyDictionary<string, Domain.VirtualMachine> allVms)
    {
        if (host is null) return null;

        var hardwareData = host.Hardware;
        var hardwareSummary = host.Summary?.Hardware;
        var hostConfig = host.Config;
        var hostRuntime = host.Runtime;
        var hostConfigSummary = host.Summary?.Config;

        var esxi = new Domain.Esxi
        {
            InternalKey = host.Summary?.Host?.Value ?? Guid.NewGuid().ToString(),
            ManagementServerIp = host.Summary?.ManagementServerIp,
            ParentFolder = host.Parent?.Value
        };
       
        // Datastore references that are missing from the mapped dictionary are skipped rather than
        // failing the host.
        esxi.Datastores.AddRange(host.Datastore
            .Where(x => x.Value is not null && dataStores.ContainsKey(x.Value))
            .Select(x => dataStores[x.Value]));

        if (hostConfig is not null)
        {
            esxi.ProductInfo = MapAboutInfo(hostConfig.Product);
            esxi.AdminDisabled = hostConfig.AdminDisabled;
            if (hostConfig.Network is not null)
            {
                MapNetwork(hostConfig.Network, esxi);
            }

            if (hostConfig.HyperThread is not null)
            {
                esxi.HTActive = hostConfig.HyperThread.Active;
                esxi.HTAvailable = hostConfig.HyperThread.Available;
            }
        }
        else if (hostConfigSummary is not null)
        {
            esxi.ProductInfo = MapAboutInfo(hostConfigSummary.Product);
        }

        if (hardwareData is not null)
        {
            MapHardware(hardwareData, hardwareSummary, esxi);
        }

        if (host.Hardware is not null)
        {
            esxi.NumCpu = host.Hardware.CpuFeature?.Count;
            esxi.NumCoresPerSocket = host.Hardware.CpuInfo?.NumCpuCores;
        }

        if (hostRuntime is not null)
        {
            esxi.ConnectionState = hostRuntime.ConnectionState.ToString();
            esxi.PowerState = hostRuntime.PowerState.ToString();
            esxi.BootTime = hostRuntime.BootTime;
            esxi.HostMaxVirtualDiskCapacity = hostRuntime.HostMaxVirtualDiskCapacity;

            // UpTime is the whole number of seconds from boot time to the current UTC time; a host
            // booted two hours ago gives 7200.
            if (esxi.BootTime.HasValue)
            {
                if (hostRuntime.BootTime != null)
                    esxi.UpTime =
                        Convert.ToInt64(DateTime.UtcNow.Subtract(hostRuntime.BootTime.Value).TotalSeconds);
            }
        }

        if (hostConfigSummary is not null)
        {
            // IpAddress is set only when the summary name is an IP literal; a host registered by
            // DNS name leaves it unset.
            if (IPAddress.TryParse(hostConfigSummary.Name, out var address))
            {
                esxi.IpAddress = address.ToString();
            }

            esxi.Port = hostConfigSummary.Port;
            esxi.SslThumbprint = hostConfigSummary.SslThumbprint;
        }

        if (host.Vm.Count > 0)
        {
            esxi.VirtualMachines.AddRange(host.Vm.Where(x => x.Value is not null && allVms.ContainsKey(x.Value))
                .Select(x => allVms[x.Value]));
        }

        if (esxi.ProductInfo is not null)
        {
            esxi.Version = esxi.ProductInfo.FullName;
        }

        // Requires MapNetwork to have run; only physical NICs are considered, so a host with only
        // virtual NICs gets a null MAC.
        esxi.MacAddress = esxi.NetworkDevices
            .FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.Mac) &&
                                 x.NetworkType == NetworkType.Physical)?.Mac;

        // Example: Hostname esx1 with DomainName lab.local gives esx1.lab.local; with a blank
        // domain, FullHostName is just esx1.
        esxi.FullHostName = !string.IsNullOrWhiteSpace(esxi.DomainName) ? 
            esxi.Hostname + "." + esxi.DomainName : 
            esxi.Hostname;

        return esxi;
    }

    /// <summary>
    /// Returns null for a null cluster. Otherwise it copies summary totals, then attaches the
    /// mapped hosts whose keys the cluster references, skipping unknown ones. The hosts dictionary
    /// must be built first, for example by MapHosts.
    /// </summary>
    protected static Domain.EsxiCluster MapEsxiCluster(ClusterComputeResource cluster,
        IReadOnlyDictionary<string, Domain.Esxi> hosts)
    {
        if (cluster is null) return null;

        var dataCenterCluster = new Domain.EsxiCluster();

        var summary = cluster.Summary;

        if (summary is not null)
        {
            dataCenterCluster.TotalCpu = summary.TotalCpu;
            dataCenterCluster.TotalMemory = summary.TotalMemory;
            dataCenterCluster.NumCpuCores = summary.NumCpuCores;
            dataCenterCluster.NumCpuThreads = summary.NumCpuThreads;
            dataCenterCluster.EffectiveCpu = summary.EffectiveCpu;
            // Scaled by 1024 twice using long literals, so the product is computed in 64-bit; 2048
            // becomes 2,147,483,648.
            dataCenterCluster.EffectiveMemory = summary.EffectiveMemory * 1024L * 1024L;
            dataCenterCluster.NumHosts = summary.NumHosts;
            dataCenterCluster.NumEffectiveHosts = summary.NumEffectiveHosts;
            dataCenterCluster.OverallStatus = summary.OverallStatus.ToString();
        }

        dataCenterCluster.Name = cluster.Name;
        dataCenterCluster.ParentFolder = cluster.Parent?.Value;
        dataCenterCluster.InternalKey = cluster.MoRef.Value ?? Guid.NewGuid().ToString();

        var esxiHosts = cluster.Host.Where(x => x.Value is not null && hosts.ContainsKey(x.Value))
            .Select(x => hosts[x.Value])
            .ToList();

        // NOTE: This property is set when the domain object is instantiated
        //      and will be overridden at the next PATCH
        esxiHosts.ForEach(x => x.DatacenterId = null);
        dataCenterCluster.Hosts.AddRange(esxiHosts);

        return dataCenterCluster;
    }

    protected static Domain.VmwareProductInfo MapAboutInfo(AboutInfo product)
    {
        // Null gives null; otherwise every product field is copied one-to-one.
        if (product is null) return null;

        return new Domain.VmwareProductInfo
        {
            ApiType = product.ApiType,
            ApiVersion = product.ApiVersion,
            Build = product.Build,
            FullName = product.FullName,
            InstanceUuid = product.InstanceUuid,
            LicenseProductName = product.LicenseProductName,
            LicenseProductVersion = product.LicenseProductVersion,
            LocaleBuild = product.LocaleBuild,
            LocaleVersion = product.LocaleVersion,
            Name = product.Name,
            OsType = product.OsType,
            ProductLineId = product.ProductLineId,
            Vendor = product.Vendor,
            Version = product.Version
        };
    }

    /// <summary>
    /// Returns null for a null pod. Otherwise it builds the cluster with its member datastores,
    /// resolved by key and skipping unknown ones, plus capacity. Without a Storage DRS config it
    /// returns before any DRS data is set, leaving DatastoreClusterStorageDrs unassigned. When the
    /// config exists, pod settings, rules and per-VM overrides are added.
    /// </summary>
    protected static Domain.DatastoreCluster MapDatastoreCluster(StoragePod pod,
        IReadOnlyDictionary<string, Domain.Datastore> datastores)
    {
        if (pod is null) return null;

        Domain.DatastoreCluster datastoreCluster = new()
        {
            InternalKey = pod.MoRef?.Value ?? Guid.NewGuid().ToString(),
            Name = pod.Name
        };
        datastoreCluster.Datastores.AddRange(pod.ChildEntity
            .Where(x => x.Value is not null
                        && datastores.ContainsKey(x.Value))
            .Select(x => datastores[x.Value]));

        if (pod.Summary is not null)
        {
            datastoreCluster.Capacity = pod.Summary.Capacity;
            datastoreCluster.FreeSpace = pod.Summary.FreeSpace;
        }

        var podStorrageDrsConfig = pod.PodStorageDrsEntry?.StorageDrsConfig;
        if (podStorrageDrsConfig is null) return datastoreCluster;

        Domain.DatastoreClusterStorageDrs datastoreClusterStorageDrs = new();
        if (podStorrageDrsConfig.PodConfig is not null)
        {
            var podConfig = podStorrageDrsConfig.PodConfig;

            datastoreClusterStorageDrs.Enabled = podConfig.Enabled;
            datastoreClusterStorageDrs.IoLoadBalanceEnabled = podConfig.IoLoadBalanceEnabled;
            datastoreClusterStorageDrs.DefaultVmBehaviour = podConfig.DefaultVmBehavior;
            datastoreClusterStorageDrs.LoadBalanceInterval = podConfig.LoadBalanceInterval;
            datastoreClusterStorageDrs.DefaultIntraVmAffinity = podConfig.DefaultIntraVmAffinity;

            if (podConfig.SpaceLoadBalanceConfig is not null)
            {
                var spaceLoadBalance = podConfig.SpaceLoadBalanceConfig;
                datastoreClusterStorageDrs.SpaceUtilizationThreshold = spaceLoadBalance.SpaceUtilizationThreshold;
                datastoreClusterStorageDrs.MinSpaceUtilizationDifference =
                    spaceLoadBalance.MinSpaceUtilizationDifference;
            }

            if (podConfig.IoLoadBalanceConfig is not null)
            {
                var ioLoadBalance = podConfig.IoLoadBalanceConfig;
                datastoreClusterStorageDrs.IoLatencyThreshold = ioLoadBalance.IoLatencyThreshold;
                datastoreClusterStorageDrs.IoLoadImbalanceThreshold = ioLoadBalance.IoLoadImbalanceThreshold;
            }

            var configRules = podConfig.Rule;
            // Each pod rule's Key is stored as the rule Type.
            datastoreCluster.DatastoreClusterDrsPodConfigRules.AddRange(configRules.Select(configRule =>
                new Domain.DatastoreClusterDrsPodConfigRule
                {
                    Name = configRule.Name,
                    Enabled = configRule.Enabled,
                    Type = configRule.Key
                }));
        }

        // VM overrides are mapped even when PodConfig is null, since they hang directly off the
        // Storage DRS config.
        var configsList = podStorrageDrsConfig.VmConfig;
        datastoreCluster.DatastoreClusterDrsVmOverrides.AddRange(configsList.Select(conf =>
            new Domain.DatastoreClusterDrsVmOverride
            {
                Enabled = conf.Enabled,
                Behaviour = conf.Behavior,
                IntraVmAffinity = conf.IntraVmAffinity,
                IntraVmAntiAffinity = conf.IntraVmAntiAffinity?.Name
            }));

        datastoreCluster.DatastoreClusterStorageDrs = datastoreClusterStorageDrs;

        return datastoreCluster;
    }

    /// <summary>
    /// Returns null for a null folder. Otherwise child references are grouped by type into a
    /// dictionary of type to id list, and entries with a null type or value are skipped. Example:
    /// (VirtualMachine, vm-1), (Folder, group-2) and (VirtualMachine, vm-3) give VirtualMachine
    /// mapped to vm-1 and vm-3, and Folder mapped to group-2. Type keys use the default
    /// case-sensitive comparison.
    /// </summary>
    private static Domain.Folder MapFolder(Folder folder)
    {
        if (folder is null) return null;

        List<string> childTypes = [];
        childTypes.AddRange(folder.ChildType);

        Dictionary<string, List<string>> childEntities = new();
        foreach (var childEntity in folder.ChildEntity.Where(x => x.Value is not null && x.Type is not null))
        {
            if (childEntities.TryGetValue(childEntity.Type, out var list))
            {
                list!.Add(childEntity.Value!);
            }
            else
            {
                var newList = new List<string> {childEntity.Value!};
                childEntities.Add(childEntity.Type, newList);
            }
        }

        var mappedFolder = new Domain.Folder
        {
            InternalKey = folder.MoRef?.Value ?? Guid.NewGuid().ToString(),
            Name = folder.Name,
            ParentId = folder.Parent?.Value,
            ChildType = childTypes,
            ChildEntities = childEntities
        };

        return mappedFolder;
    }

    /// <summary>
    /// Registers every child entity id of the folder, of any type, mapped to the folders whose
    /// ParentId is that id. This is how non-folder parents such as datacenters get entries that
    /// MapDatacenter can look up. An id that already has an entry is only logged.
    /// </summary>
    private void AddFolderStructureForSubFolders(
        KeyValuePair<string, Domain.Folder> folder,
        Dictionary<string, Domain.Folder> folders,
        Dictionary<string, List<Domain.Folder>> folderStructure)
    {
        foreach (var childEntity in folder.Value.ChildEntities.SelectMany(childEntity => childEntity.Value))
        {
            if (!folderStructure.ContainsKey(childEntity))
            {
                var fldrs = GetFoldersWithSameParent(childEntity, folders);
                folderStructure.Add(childEntity, fldrs);
            }
            else
            {
                Logger.LogDebug("{ScanType} - Duplicate folder entity '{@Entity}'.", ScanType, childEntity);
            }
        }
    }

    /// <summary>
    /// Builds a map from each key to its direct child folders, first for every folder key, then for
    /// every child entity id. When a key is reached twice, the first entry is kept and the repeat
    /// is logged. Both paths compute the list with the same function, so the kept entry is the same
    /// either way. Leaf folders get an empty list, which ends the recursion in
    /// GetAllFoldersFromTree.
    /// </summary>
    private Dictionary<string, List<Domain.Folder>> FolderStructure(Dictionary<string, Domain.Folder> folders)
    {
        if (folders is null || folders.Count == 0)
        {
            return new Dictionary<string, List<Domain.Folder>>();
        }

        Dictionary<string, List<Domain.Folder>> folderStructure = new();
        foreach (var folder in folders)
        {
            if (!folderStructure.TryAdd(folder.Value.InternalKey,
                    GetFoldersWithSameParent(folder.Value.InternalKey, folders)))
            {
                Logger.LogDebug("{ScanType} - Duplicate folder entity '{@InternalKey}'.", ScanType,
                    folder.Value.InternalKey);
            }

            AddFolderStructureForSubFolders(folder, folders, folderStructure);
        }

        return folderStructure;
    }

    /// <summary>
    /// Assigns a static setting on Configuration, so the change applies to every client in the
    /// process, not just this instance.
    /// </summary>
    public void UseHttpPolicies(bool enabled)
    {
        Configuration.HttpPoliciesEnabled = enabled;
    }

    /// <summary>
    /// Also assigns a static value, so the timeout is shared by all clients rather than set per
    /// connection.
    /// </summary>
    public void SetHttpClientTimeout(TimeSpan timeout)
    {
        TimeoutHandler.Timeout = timeout;
    }

    /// <summary>
    /// Scans all folders on each call and compares ParentId ignoring case, so building the
    /// structure takes time quadratic in the number of folders.
    /// </summary>
    private static List<Domain.Folder> GetFoldersWithSameParent(string parentFolderKey,
        Dictionary<string, Domain.Folder> folders)
    {
        return folders
            .Where(x => string.Equals(x.Value.ParentId, parentFolderKey, StringComparison.InvariantCultureIgnoreCase))
            .Select(x => x.Value)
            .ToList();
    }

    /// <summary>
    /// Logs out and records any failure instead of throwing, so a failed logout never hides the
    /// scan result; ipAddress is used only in the error log.
    /// </summary>
    protected async Task DisconnectSession(IPAddress ipAddress, VimClient client, CancellationToken cancellationToken)
    {
        try
        {
            await client.Logout(cancellationToken).ConfigureAwait(false);
            Logger.LogDebug("{ScanType} - Disconnected successfully.", ScanType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error disconnecting {ScanType} for IP {IPAddress}", ScanType,
                ipAddress);
        }
    }

}
