// The commands' parsing rules on output captured from this machine (Output/*.txt, Debian 12) and on canned output
// of Unix flavours Debian can't run; commands come from the program's own command factory.
using Microsoft.Extensions.DependencyInjection;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Host;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.HardDisk;
using Miletra.IT.Sensor.Unix.Commands.Network;
using Miletra.IT.Sensor.Unix.Commands.PciCard;
using Miletra.IT.Sensor.Unix.Commands.Processor;
using Miletra.IT.Sensor.Unix.Commands.Software;
using Miletra.IT.Sensor.Unix.Commands.System;
using Miletra.IT.Sensor.Unix.DataProviders;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

namespace Miletra.IT.Sensor.Unix.Tests;

public sealed class ParserTests : IDisposable
{
    private readonly ServiceProvider _services = SensorServices.Build();

    private T Command<T>() where T : IUnixCommand => _services.GetRequiredService<IUnixCommandFactory>().GetCommand<T>();

    private static string Output(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Output", name));

    [Fact]
    public void IpAddr_EachAdapterWithItsAddressesAndMac()
    {
        var adapters = Command<NetworkInterfacesWithSbinIpACommand>().Parse(Output("ip-d-add.txt"));

        Assert.Equal(4, adapters.Count);
        var lo = adapters[0];
        Assert.Equal(("lo", "127.0.0.1", "::1", 65536), (lo.Name, lo.Ip4, lo.Ip6, lo.Mtu));
        Assert.Equal("fe:6f:cd:01:f4:d5", adapters.Single(a => a.Name == "ifb0").Mac);
    }

    [Fact]
    public void IpAddr_GlobalScope()
    {
        var adapters = Command<NetworkInterfacesWithSbinIpACommand>().Parse(Output("ip-d-add.txt"));

        Assert.Equal("Global", adapters.Single(a => a.Name == "eth0").Scope);
    }

    [Fact]
    public void MacAddresses_TheAdapterOfTheScannedAddressFirst()
    {
        var adapters = Command<NetworkInterfacesWithSbinIpACommand>().Parse(Output("ip-d-add.txt"));

        var macs = _services.GetRequiredService<INetworkDetectionDataCommon>().GetMacAddressesFromNetworkAdapters(adapters, System.Net.IPAddress.Parse("192.0.2.2"));

        Assert.Equal(adapters.Single(a => a.Name == "eth0").Mac, macs.First());
    }

    [Fact]
    public void OsRelease_TakesIdAndVersionId_NotTheirLongerNamesakes()
    {
        Assert.Equal("debian 12", Command<OsReleaseWithCatEtcReleaseCommand>().Parse(Output("os-release.txt")));
    }

    [Fact]
    public void ProcUptime_WholeSecondsOfItsFirstNumber()
    {
        Assert.Equal(21677L, Command<UptimeWithCatProcUptimeCommand>().Parse("21677.94 102025.84\n"));
    }

    [Fact]
    public void DpkgQuery_OnePackagePerLine_WithItsDebianDataPoints()
    {
        var software = Command<SoftwareWithDpkgQueryCommand>().Parse(Output("dpkg-query.txt"));

        Assert.Equal(["adduser", "bash", "coreutils", "openssh-server"], software.Select(s => s.Name));
        var bash = software[1];
        Assert.Equal(("5.2.15-2+b8", "GNU Bourne Again SHell", 7164L, "bash", "5.2.15-2"),
            (bash.Version, bash.Description, bash.Size, bash.DebianDataPoints.SourcePackageName, bash.DebianDataPoints.SourceVersion));
    }

    [Fact]
    public void Df_OneEntryPerFileSystem()
    {
        var disks = Command<HardDisksWithDfTkCommand>().Parse(Output("df-Tk.txt"));

        Assert.Contains(disks, d => d.MountedOn == "/" && d.Filesystem == "/dev/vda" && d.Type == "ext4");
    }

    [Fact]
    public void Lspci_CardsWithVendorAndClass_GraphicsOnlyDisplayClass()
    {
        var cards = Command<PciCardsWithLspciVmCommand>().Parse(Output("lspci-vmnn.txt"));
        var graphics = Command<GraphicsCardsWithLspciVmCommand>().Parse(Output("lspci-vmnn.txt"));

        Assert.Contains(cards, c => c.Manufacturer == "Red Hat, Inc. [1af4]" && c.Type == "Mass storage controller [0180]");
        Assert.Empty(graphics);
        Assert.Single(Command<GraphicsCardsWithLspciVmCommand>().Parse(
            "Device:\t00:02.0\nClass:\tVGA compatible controller [0300]\nVendor:\tIntel Corporation [8086]\nDevice:\tUHD Graphics [9bc4]\n"));
    }

    [Fact]
    public void Lscpu_OneEntryPerSocket()
    {
        var processors = Command<PhysicalProcessorsWithLscpuCommand>().Parse(Output("lscpu.txt"));

        Assert.Equal("AMD EPYC", Assert.Single(processors).ModelName);
    }

    [Theory]
    [InlineData("hw.ncpu: 4\nhw.model: Intel(R) Xeon(R) CPU E5-2680 v4 @ 2.40GHz\n")] // FreeBSD
    [InlineData("hw.ncpu=4\nhw.model=Intel(R) Xeon(R) CPU E5-2680 v4 @ 2.40GHz\n")]   // OpenBSD / macOS
    public void SysctlHw_CountAndModel_WithEitherDelimiter(string output)
    {
        var processor = Command<PhysicalProcessorsWithSystctlHwNcpuHwModelCommand>().Parse(output);

        Assert.Equal((4, "Intel(R) Xeon(R) CPU E5-2680 v4 @ 2.40GHz"), (processor.Sockets, processor.ModelName));
    }

    [Theory]
    [InlineData(UnixDistribution.Debian, "12.0", "ModernLinux", true)]
    [InlineData(UnixDistribution.Debian, "6.0", "Fallback", false)]
    [InlineData(UnixDistribution.Solaris, "11.4", "Solaris", false)]
    [InlineData(UnixDistribution.Unspecified, "1.0", "Fallback", false)]
    public void ProviderFactory_PicksTheFlavourOfTheDistributionAndVersion(UnixDistribution distribution, string version, string flavour, bool debianSoftware)
    {
        var scan = new UnixScan(null) { DistributionInfo = new UnixDistributionInfo { Distribution = distribution, Version = version } };
        var providers = UnixDataProviderFactory.GetDistributionProviders(scan, _services.GetServices<IUnixDataProvider>()).ToList();

        Assert.Contains("." + flavour + ".", _services.GetRequiredService<IUnixDataProviderFactory>().GetBasicInfoDataProvider(scan).GetType().FullName);
        Assert.Equal(debianSoftware, providers.Any(p => p.GetType().FullName!.Contains(".Debian.")));
    }

    public void Dispose() => _services.Dispose();
}
