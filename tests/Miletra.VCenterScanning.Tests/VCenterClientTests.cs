using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Miletra.VCenterScanning;
using Miletra.VCenterScanning.Interfaces;

public class VCenterClientTests(VCenterStubFixture fixture) : IClassFixture<VCenterStubFixture>
{
    private sealed class NoArp : IArpProvider { public IDictionary<string, string> GetIpInfo() => new Dictionary<string, string>(); }
    private sealed class NoDns : IIpAddressDataProvider { public string GetIpAddressForFqdnOrHostName(string fqdn, string assetName) => null; }

    private static IServiceProvider Services()
        => new ServiceCollection().AddLogging().ConfigureVCenterClient<NoDns, NoArp>().BuildServiceProvider();

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task Scans_the_inventory(bool minimal)
    {
        var client = Services().GetRequiredService<IVCenterClient>();

        var result = await client.Scan(IPAddress.Loopback, "administrator@vsphere.local", "s3cret", fetchMinimalProperties: minimal);

        Assert.True(result.IsSuccess, string.Join("; ", result.Errors.Select(e => e.Message)));
        var vcenter = result.Value;
        Assert.Equal("vc01.lab.local", vcenter.FullHostName);
        Assert.Equal(("VMware vCenter Server 8.0.2", "8.0.2.0"), (vcenter.ProductInfo.FullName, vcenter.ProductInfo.ApiVersion));
        var datacenter = Assert.Single(vcenter.Datacenters);
        Assert.Equal("DC-Lab", datacenter.Name);
        Assert.Equal("ssd-1", Assert.Single(Assert.Single(datacenter.Datastores).Disks).Name);
        var host = Assert.Single(datacenter.Hosts);
        Assert.Equal("host-9", host.InternalKey);
        var vm = Assert.Single(host.VirtualMachines);
        Assert.Equal(("web01", "host-9"), (vm.ConfigName, vm.EsxiKey));
        Assert.Equal(new[] { "RetrieveServiceContent", "Login" }, fixture.Server.Calls.TakeLast(11).Take(2));
        Assert.Equal("Logout", fixture.Server.Calls.Last());
    }

    [Fact]
    public async Task A_wrong_password_fails_the_scan_with_the_servers_message()
    {
        var result = await Services().GetRequiredService<IVCenterClient>().Scan(IPAddress.Loopback, "administrator@vsphere.local", "wrong");

        Assert.True(result.IsFailed);
        Assert.Contains("Cannot complete login due to an incorrect user name or password.", result.Errors.Single().Message);
    }
}
