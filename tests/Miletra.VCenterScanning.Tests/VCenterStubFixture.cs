using System.Net;
using System.Security.Cryptography.X509Certificates;
using VCenter;

/// <summary>
/// The vCenter stand-in on https://127.0.0.1:443 with a certificate of a local CA, which the set-up trusts
/// in the current user's Root store for the run (the client accepts only certificates without errors).
/// </summary>
public sealed class VCenterStubFixture : IAsyncLifetime
{
    private X509Certificate2 _ca;
    public VCenterStub Server { get; private set; }

    private static (string, string) Refs(string type, params string[] ids)
        => ("ArrayOfManagedObjectReference", string.Concat(ids.Select(id => $"<ManagedObjectReference type=\"{type}\" xsi:type=\"ManagedObjectReference\">{id}</ManagedObjectReference>")));

    public Task InitializeAsync()
    {
        var (ca, server) = LocalCa.Create(IPAddress.Loopback);
        _ca = ca;
        using (var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
        {
            root.Open(OpenFlags.ReadWrite);
            root.Add(ca);
        }

        Server = new VCenterStub(IPAddress.Loopback, server, "administrator@vsphere.local", "s3cret",
            "<name>VMware vCenter Server</name><fullName>VMware vCenter Server 8.0.2</fullName><apiType>VirtualCenter</apiType><apiVersion>8.0.2.0</apiVersion><build>22385739</build>",
            [
                new("Folder", "group-d1", new Dictionary<string, (string, string)> { ["name"] = ("xsd:string", "Datacenters"), ["childEntity"] = Refs("Datacenter", "datacenter-1") }),
                new("Datacenter", "datacenter-1", new Dictionary<string, (string, string)>
                {
                    ["name"] = ("xsd:string", "DC-Lab"), ["hostFolder"] = ("ManagedObjectReference", "Folder:group-h4"), ["datastore"] = Refs("Datastore", "datastore-11")
                }),
                new("Folder", "group-h4", new Dictionary<string, (string, string)>
                {
                    ["name"] = ("xsd:string", "host"), ["parent"] = ("ManagedObjectReference", "Datacenter:datacenter-1"), ["childEntity"] = Refs("ComputeResource", "domain-s7")
                }),
                new("HostSystem", "host-9", new Dictionary<string, (string, string)>
                {
                    ["summary"] = ("HostListSummary", "<host type=\"HostSystem\">host-9</host><config><name>esx01.lab.local</name></config>"),
                    ["parent"] = ("ManagedObjectReference", "ComputeResource:domain-s7"),
                    ["datastore"] = Refs("Datastore", "datastore-11"), ["vm"] = Refs("VirtualMachine", "vm-21")
                }),
                new("Datastore", "datastore-11", new Dictionary<string, (string, string)>
                {
                    ["summary"] = ("DatastoreSummary", "<datastore type=\"Datastore\">datastore-11</datastore><name>ssd-1</name><url>ds:///vmfs/volumes/1/</url><capacity>1000000</capacity><freeSpace>250000</freeSpace><accessible>true</accessible><type>VMFS</type>"),
                }),
                new("VirtualMachine", "vm-21", new Dictionary<string, (string, string)>
                {
                    ["summary"] = ("VirtualMachineSummary", "<vm type=\"VirtualMachine\">vm-21</vm>"),
                    ["runtime"] = ("VirtualMachineRuntimeInfo", "<host type=\"HostSystem\">host-9</host><powerState>poweredOn</powerState>"),
                    ["config.name"] = ("xsd:string", "web01"),
                    ["config.uuid"] = ("xsd:string", "4211-aa"),
                    ["config.annotation"] = ("xsd:string", "not in the minimal set"),
                }),
            ],
            new Dictionary<string, string> { ["VirtualCenter.FQDN"] = "vc01.lab.local." });
        return Task.CompletedTask;
    }

    public async Task DisposeAsync()
    {
        await Server.DisposeAsync();
        using var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
        root.Open(OpenFlags.ReadWrite);
        root.Remove(_ca);
    }
}
