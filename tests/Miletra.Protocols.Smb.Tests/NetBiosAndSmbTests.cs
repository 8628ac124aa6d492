using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Protocols.PortScanner.Model;
using Miletra.Protocols.PortScanner.Services;
using Miletra.Protocols.Smb;

namespace Miletra.Protocols.Smb.Tests;

public class NetBiosAndSmbTests
{
    private static readonly ServiceProvider Provider = new ServiceCollection().AddNetBiosAndSmbClient().BuildServiceProvider();

    private static async Task<(NetBiosAndSmbScanData Data, IPortScanner Ports)> Scan(string ip, string ns, NetBiosAndSmbSettings? settings = null)
    {
        var target = IPAddress.Parse(ip);
        var ports = Provider.GetRequiredService<IPortScannerFactory>()
            .Create(target, PortScannerProtocol.Tcp, new PortScannerSettings(connectTimeoutMs: 1000, networkNamespace: ns));
        settings ??= new NetBiosAndSmbSettings(NetBiosNameServiceTimeoutInMs: 1500, NetworkNamespace: ns);
        return (await Provider.GetRequiredService<INetBiosAndSmbClient>().Execute(target, ports, settings), ports);
    }

    [Fact]
    public async Task Samba_in_the_peer_namespace_tells_name_workgroup_and_os()
    {
        var (data, ports) = await Scan("10.77.0.2", "net-a");

        Assert.Equal("PEERB", data.NetBiosComputerName);
        Assert.Equal("PEERB", data.NetBiosServiceName);
        Assert.Equal("MILETRA", data.NetBiosDomainName);
        Assert.Equal("PEERB", data.NtlmTargetName);
        Assert.Equal("PEERB", data.Smb1HostName);
        Assert.Equal("MILETRA", data.Smb1DomainName);
        Assert.StartsWith("Samba 4", data.Smb1NativeLM);
        Assert.StartsWith("Windows", data.SmbNativeOs);
        Assert.True(ports.GetFoundPortStates()[445].IsOpen());
    }

    [Fact]
    public async Task Host_without_smb_gives_empty_data_and_closed_ports()
    {
        var (data, ports) = await Scan("10.77.0.1", "net-b");

        Assert.Null(data.NetBiosComputerName);
        Assert.Null(data.SmbNativeOs);
        Assert.Null(data.NtlmTargetName);
        Assert.Equal(PortStates.Closed, ports.GetFoundPortStates()[139]);
        Assert.Equal(PortStates.Closed, ports.GetFoundPortStates()[445]);
    }

    [Fact]
    public async Task Without_netbios_the_smb2_ntlm_challenge_names_the_host()
    {
        // name service and SMB-over-NetBIOS pointed at closed ports: SMB1 fails, SMB2 on 445 answers
        var (data, _) = await Scan("10.77.0.2", "net-a",
            new NetBiosAndSmbSettings(NetBiosNameServiceTimeoutInMs: 1500, NetBiosNameServicePort: 1137, SmbOverNetBiosPort: 1139, NetworkNamespace: "net-a"));

        Assert.Null(data.NetBiosServiceName);
        Assert.Null(data.Smb1NativeLM);
        Assert.Equal("PEERB", data.NetBiosComputerName);
        Assert.Equal("PEERB", data.NetBiosDomainName);   // a standalone samba is its own NTLM domain
        Assert.Equal("PEERB", data.NtlmTargetName);
    }

    [Theory]
    [InlineData("10.77.0.2", "net-a", false)]   // samba's endpoint mapper: no security center registered
    [InlineData("10.77.0.1", "net-b", null)]    // nothing on 135: no verdict
    public async Task Endpoint_mapper_is_searched_for_the_security_center(string host, string ns, bool? expected)
    {
        var epm = Provider.GetRequiredService<Miletra.Protocols.Smb.Epm.IEpmClient>();

        Assert.Equal(expected, await epm.HasSecurityCenterEpmAsync(host, networkNamespace: ns));
    }

    [Fact]
    public async Task Scanner_bound_elsewhere_than_the_probe_is_refused()
    {
        var target = IPAddress.Parse("10.77.0.2");
        var ports = Provider.GetRequiredService<IPortScannerFactory>().Create(target, PortScannerProtocol.Tcp, new PortScannerSettings(networkNamespace: "net-a"));

        await Assert.ThrowsAsync<ArgumentException>(() =>
            Provider.GetRequiredService<INetBiosAndSmbClient>().Execute(target, ports, new NetBiosAndSmbSettings(NetworkNamespace: "net-b")));
    }
}
