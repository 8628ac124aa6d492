using System.Data;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using PrineMex;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using VCenter;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The dispatch job's VMware scan (IpScanner.ScanIpAddress → ScanVMware for a server, then ProcessAsset's save) against the vCenter
/// stand-in on https://127.0.0.1:443. Without a licence ScanIpAddress ends at its asset-creation check before any probe, so these tests
/// begin behind it: they call ScanVMware and ProcessAsset as ScanIpAddress does after its probes, on the service's own DI wiring.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class VmwareScanTests
{
    public VmwareScanTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_svc4_test";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    private static (string, string) Refs(string type, params string[] ids)
        => ("ArrayOfManagedObjectReference", string.Concat(ids.Select(id => $"<ManagedObjectReference type=\"{type}\" xsi:type=\"ManagedObjectReference\">{id}</ManagedObjectReference>")));

    /// <summary>A virtual machine on host-9 with one network adapter.</summary>
    private static VimObject Vm(string id, string mac) => new("VirtualMachine", id, new Dictionary<string, (string, string)>
    {
        ["summary"] = ("VirtualMachineSummary", $"<vm type=\"VirtualMachine\">{id}</vm><config><memorySizeMB>2048</memorySizeMB><numEthernetCards>1</numEthernetCards></config>"),
        ["runtime"] = ("VirtualMachineRuntimeInfo", "<host type=\"HostSystem\">host-9</host><powerState>poweredOn</powerState>"),
        ["config"] = ("VirtualMachineConfigInfo", $"<name>{id}</name>"),
        ["guest"] = ("GuestInfo", $"<guestFullName>Ubuntu Linux (64-bit)</guestFullName><net><network>VM Network</network><macAddress>{mac}</macAddress><connected>true</connected></net>"),
    });

    /// <summary>A datastore: 165 keeps its summary's name, URL and sizes as its single disk entry.</summary>
    private static VimObject Datastore(string id) => new("Datastore", id, new Dictionary<string, (string, string)>
    {
        ["summary"] = ("DatastoreSummary", $"<datastore type=\"Datastore\">{id}</datastore><name>{id}-lun</name><url>ds:///vmfs/volumes/{id}/</url><capacity>1024</capacity><freeSpace>512</freeSpace><accessible>true</accessible><type>VMFS</type>"),
    });

    /// <summary>A datastore cluster of datastore-1, and an ESXi cluster holding host-10.</summary>
    private static readonly VimObject[] Clusters =
    [
        new("StoragePod", "group-p1", new Dictionary<string, (string, string)>
        {
            ["name"] = ("xsd:string", "DSC-Lab"), ["summary"] = ("StoragePodSummary", "<capacity>1024</capacity><freeSpace>512</freeSpace>"), ["childEntity"] = Refs("Datastore", "datastore-1"),
        }),
        new("ClusterComputeResource", "domain-c8", new Dictionary<string, (string, string)>
        {
            ["name"] = ("xsd:string", "Cluster-Lab"), ["summary"] = ("ClusterComputeResourceSummary", "<numHosts>1</numHosts><overallStatus>green</overallStatus>"), ["host"] = Refs("HostSystem", "host-10"),
        }),
        new("HostSystem", "host-10", new Dictionary<string, (string, string)>
        {
            ["summary"] = ("HostListSummary", "<host type=\"HostSystem\">host-10</host>"), ["parent"] = ("ManagedObjectReference", "ClusterComputeResource:domain-c8"),
        }),
    ];

    /// <summary>The stand-in vCenter with one data center holding one host (running these machines and seeing these datastores) and
    /// these clusters, its CA trusted for the run.</summary>
    private static async Task WithVCenter(Func<VCenterStub, Task> test, params VimObject[] objects)
    {
        string[] Ids(string type) => [.. objects.Where(o => o.Type == type).Select(o => o.Id)];
        var (ca, certificate) = LocalCa.Create(IPAddress.Loopback);
        using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser)) { store.Open(OpenFlags.ReadWrite); store.Add(ca); }
        var server = new VCenterStub(IPAddress.Loopback, certificate, "administrator@vsphere.local", "s3cret",
            "<name>VMware vCenter Server</name><fullName>VMware vCenter Server 8.0.2</fullName><vendor>VMware, Inc.</vendor><apiType>VirtualCenter</apiType><apiVersion>8.0.2.0</apiVersion><build>22385739</build>",
            [
                new("Folder", "group-d1", new Dictionary<string, (string, string)> { ["name"] = ("xsd:string", "Datacenters"), ["childEntity"] = Refs("Datacenter", "datacenter-1") }),
                new("Datacenter", "datacenter-1", new Dictionary<string, (string, string)>
                {
                    ["name"] = ("xsd:string", "DC-Lab"), ["hostFolder"] = ("ManagedObjectReference", "Folder:group-h4"), ["datastore"] = Refs("Datastore", Ids("Datastore")),
                }),
                new("Folder", "group-h4", new Dictionary<string, (string, string)>
                {
                    ["name"] = ("xsd:string", "host"), ["parent"] = ("ManagedObjectReference", "Datacenter:datacenter-1"), ["childEntity"] = ("ArrayOfManagedObjectReference", Refs("ComputeResource", "domain-s7").Item2 + Refs("ClusterComputeResource", Ids("ClusterComputeResource")).Item2)
                }),
                new("HostSystem", "host-9", new Dictionary<string, (string, string)>
                {
                    ["summary"] = ("HostListSummary", "<host type=\"HostSystem\">host-9</host><config><name>esx01.lab.local</name></config>"),
                    ["parent"] = ("ManagedObjectReference", "ComputeResource:domain-s7"), ["vm"] = Refs("VirtualMachine", Ids("VirtualMachine")),
                    ["datastore"] = Refs("Datastore", Ids("Datastore")),
                }),
                .. objects,
            ],
            new Dictionary<string, string> { ["VirtualCenter.FQDN"] = "vc01.lab.local." });
        try
        {
            await test(server);
        }
        finally
        {
            await server.DisposeAsync();
            using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(ca);
        }
    }

    /// <summary>A server the IP scan found at 127.0.0.1 holding these VMware credentials (tsysCredentials rows, type 4).</summary>
    private static ScanningAsset Server(params (int Id, string Password)[] credentials)
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.IpAddress = "127.0.0.1";
        asset.AssetUnique = "vc01-asset";
        asset.AssetType = AssetTypes.VmWareServer;
        asset.ScannedBy = ScannedBy.IpScan;
        var table = new DataTable();
        foreach (var column in new[] { "CredID", "Credname", "Credtype", "Username", "Password", "Password2", "SSHKey", "ApiKey", "JsonKey" }) table.Columns.Add(column);
        asset.Credentials.Add(credentials.Select(c => (ICredential)new Credential(table.Rows.Add(c.Id, "vc" + c.Id, 4, "administrator@vsphere.local", c.Password, null, null, null, null))).ToList());
        return asset;
    }

    private static void ScanVMware(ScanningAsset asset)
    {
        var scan = typeof(IpScanner).GetMethod("ScanVMware", BindingFlags.NonPublic | BindingFlags.Static)!;
        var context = new PrineMex.DL.Toolkit.DbContextFactory().Create();
        scan.Invoke(null, [asset, ServiceStart.ScanConfig, asset, new Miletra.PassiveScanning.Domain.FingerPrintCollection(), context]);
    }

    [Fact]
    public async Task A_vcenter_scan_logs_in_with_the_credential_that_works_and_saves_the_server_its_data_center_and_host()
    {
        Assert.NotNull(Wiring);
        await WithVCenter(async server =>
        {
            // the server as an earlier scan stored it (a new asset is created only past the licence check)
            Sql(Db, "DELETE FROM tblAssets WHERE AssetID = 60; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES (60, 'vc01-asset', 'vmware', '127.0.0.1', 6)");
            // the first credential's password is wrong: the scan goes on to the second
            var asset = Server((1, "wrong"), (2, "s3cret"));
            ScanVMware(asset);

            Assert.Equal(2, asset.CredentialsTried.Count);
            Assert.Equal("vc01", asset.AssetName);
            Assert.Equal(("VMware, Inc.", "VMware vCenter Server 8.0.2"), (asset.Manufacturer, asset.OSVersion));
            using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
            PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
            IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false,
                new Dictionary<AssetField, AssetChangeSource>(), new Miletra.PassiveScanning.Domain.FingerPrintCollection());

            Assert.Equal("60", asset.AssetID);
            Assert.Equal("60\tvc01.lab.local", Sql(Db, "SELECT AssetID, FullHostName FROM tblVmwareVcenters"));
            Assert.Equal("VMware vCenter Server 8.0.2\t8.0.2.0", Sql(Db, "SELECT p.FullName, p.ApiVersion FROM tblVmwareProductInfo p JOIN tblVmwareVcenters v ON v.VcenterID = p.VcenterID"));
            Assert.Equal("datacenter-1\tDC-Lab\thost-9", Sql(Db, "SELECT d.InternalKey, d.Name, h.InternalKey FROM tblVmwareDatacenters d JOIN tblVmwareInfo h ON h.DatacenterID = d.DatacenterID AND h.EsxiClusterID IS NULL"));
            Assert.Equal("", Sql(Db, $"SELECT Errortext FROM tblerrors WHERE AssetID = {asset.AssetID}"));
            Assert.Equal("Logout", server.Calls.Last());
        });
    }

    [Fact]
    public async Task A_vcenter_scan_saves_its_hosts_virtual_machines_datastores_and_clusters_and_a_rescan_removes_those_gone()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID IN (60, 61); INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType) VALUES (60, 'vc01-asset', 'vmware', '127.0.0.1', 6), (61, 'web01', 'web01', '10.0.0.5', -1);" +
                "DELETE FROM tblAssetMacAddress WHERE AssetID = 61; INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (61, '00:50:56:AA:00:01')");
        async Task Scan(params VimObject[] objects) => await WithVCenter(_ =>
        {
            var asset = Server((2, "s3cret"));
            ScanVMware(asset);
            using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
            PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
            IpScanner.ProcessAsset(asset, connection, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), false, false,
                new Dictionary<AssetField, AssetChangeSource>(), new Miletra.PassiveScanning.Domain.FingerPrintCollection());
            return Task.CompletedTask;
        }, objects);

        await Scan([Vm("vm-1", "00:50:56:aa:00:01"), Vm("vm-2", "00:50:56:aa:00:02"), Datastore("datastore-1"), Datastore("datastore-2"), .. Clusters]);
        // the guest whose MAC an asset holds is under that asset
        Assert.Equal("vm-1\t61\tUbuntu Linux (64-bit)\t2048\tpoweredOn\t00:50:56:AA:00:01\nvm-2\tNULL\tUbuntu Linux (64-bit)\t2048\tpoweredOn\t00:50:56:AA:00:02",
            Sql(Db, "SELECT g.ConfigName, g.AssetID, g.GuestFullName, g.MemorySizeMb, g.IsRunning, g.MacAddress FROM tblVmwareGuest g JOIN tblVmwareInfo h ON h.VmwareID = g.HostID WHERE h.InternalKey = 'host-9' ORDER BY g.InternalKey"));
        Assert.Equal("vm-2\tVM Network\t00:50:56:AA:00:02\t1", Sql(Db, "SELECT g.InternalKey, n.Name, n.Mac, n.IsConnected FROM tblVmwareGuestNetwork n JOIN tblVmwareGuest g ON g.GuestID = n.GuestId WHERE g.InternalKey = 'vm-2'"));

        // the data center's and the host's datastores, in their datastore cluster (its summary is the row's name, URL and sizes)
        const string datastores = "SELECT d.InternalKey, d.Name, d.Url, d.TotalSpace, d.FreeSpace, d.Type, IFNULL(h.InternalKey, 'datacenter'), c.Name FROM tblVmwareDatastores d " +
                                  "LEFT JOIN tblVmwareInfo h ON h.VmwareID = d.HostID LEFT JOIN tblVmwareDatastoreClusters c ON c.DatastoreClusterID = d.DatastoreClusterID ORDER BY d.InternalKey, d.HostID";
        Assert.Equal("datastore-1\tdatastore-1-lun\tds:///vmfs/volumes/datastore-1/\t1024\t512\tVMFS\tdatacenter\tDSC-Lab\ndatastore-1\tdatastore-1-lun\tds:///vmfs/volumes/datastore-1/\t1024\t512\tVMFS\thost-9\tDSC-Lab\n" +
                     "datastore-2\tdatastore-2-lun\tds:///vmfs/volumes/datastore-2/\t1024\t512\tVMFS\tdatacenter\tNULL\ndatastore-2\tdatastore-2-lun\tds:///vmfs/volumes/datastore-2/\t1024\t512\tVMFS\thost-9\tNULL", Sql(Db, datastores));
        Assert.Equal("Cluster-Lab\t1\tgreen\thost-10", Sql(Db, "SELECT c.Name, c.NumHosts, c.OverallStatus, h.InternalKey FROM tblVmwareEsxiClusters c JOIN tblVmwareInfo h ON h.EsxiClusterID = c.Id"));

        // a rescan without vm-2, datastore-2 and the datastore cluster removes them
        await Scan([Vm("vm-1", "00:50:56:aa:00:01"), Datastore("datastore-1"), .. Clusters[1..]]);
        Assert.Equal("vm-1", Sql(Db, "SELECT InternalKey FROM tblVmwareGuest"));
        Assert.Equal("00:50:56:AA:00:01", Sql(Db, "SELECT Mac FROM tblVmwareGuestNetwork"));
        Assert.Equal("datastore-1\tNULL\ndatastore-1\tNULL", Sql(Db, "SELECT InternalKey, DatastoreClusterID FROM tblVmwareDatastores"));
        Assert.Equal("", Sql(Db, "SELECT Name FROM tblVmwareDatastoreClusters"));
    }

    [Fact]
    public async Task A_vcenter_that_refuses_every_credential_gives_a_bad_credential_error_naming_them()
    {
        Assert.NotNull(Wiring);
        await WithVCenter(server =>
        {
            var asset = Server((3, "wrong"));
            ScanVMware(asset);

            Assert.Null(asset.VCenter);
            var error = Assert.Single(asset.AssetErrors);
            Assert.Equal((AssetErrorType.BadCredential, "Could not scan VCenter with credentials vc3 - administrator@vsphere.local"), (error.Errortype, error.ErrorText));
            return Task.CompletedTask;
        });
    }
}
