using System.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Fingerprints.Services;
using Miletra.NetworkInterfaces;
using SharpPcap.LibPcap;
using static Miletra.Fingerprints.Services.NetworkInterfaceListenerFilterType;

/// <summary>A veth pair: fa{id} (02:00:00:78:{id}:01) here, fb{id} (…:02, 10.78.{id}.2/24) in the namespace fs{id}; deleted after.</summary>
public sealed class VethNamespace : IDisposable
{
    public VethNamespace()
    {
        if (Environment.UserName != "root")
            return;
        Id = $"{Environment.ProcessId % 90 + 10}";
        Ip($"netns del fs{Id}");
        Ip($"link del fa{Id}");
        if (Ip($"netns add fs{Id}") != 0)
            return;
        Ip($"link add fa{Id} address 02:00:00:78:{Id}:01 type veth peer name fb{Id} netns fs{Id} address 02:00:00:78:{Id}:02");
        Ip($"-n fs{Id} addr add 10.78.{Id}.2/24 dev fb{Id}");
        Ip($"-n fs{Id} link set fb{Id} up");
        Ip($"-n fs{Id} link set lo up");
        Ip($"link set fa{Id} up");
    }

    public string Id { get; }

    private static int Ip(string arguments)
    {
        using var process = Process.Start(new ProcessStartInfo("ip", arguments) { RedirectStandardError = true });
        process!.WaitForExit();
        return process.ExitCode;
    }

    public void Dispose()
    {
        if (Id is null) return;
        Ip($"link del fa{Id}");
        Ip($"netns del fs{Id}");
    }
}

public class ListenerFilterTests(VethNamespace veth) : IClassFixture<VethNamespace>
{
    [Theory]
    [InlineData(Mac, "02000078{0}01", "02000078{0}02")]
    [InlineData(SystemInterfaceId, "fa{0}", "fb{0}")]
    [InlineData(Name, "fa{0}", "fb{0}")]
    public void A_filter_picks_its_interface_by_its_scope(NetworkInterfaceListenerFilterType type, string hereValue, string thereValue)
    {
        if (veth.Id is null)
            return; // no rights to make a namespace here
        var here = new NetworkInterfaceListenerFilter(string.Format(hereValue, veth.Id), 11);
        var there = new NetworkInterfaceListenerFilter(string.Format(thereValue, veth.Id), 22);
        var filters = new NetworkInterfaceListenerFilters(type, [there, here]);
        var none = new NetworkInterfaceListenerFilters(type, []);

        // live capture devices of this machine (libpcap)
        var devices = LibPcapLiveDeviceList.New();
        using ILibPcapLiveDevice device = devices.Single(d => d.Name == $"fa{veth.Id}").Clone();
        Assert.Same(here, filters.Get(device));
        using ILibPcapLiveDevice loopback = devices.Single(d => d.Name == "lo").Clone();
        Assert.Null(filters.Get(loopback));
        Assert.Same(NetworkInterfaceListenerFilter.Empty, none.Get(loopback));

        // the interfaces 040 lists in the namespace
        var service = new ServiceCollection().AddLogging().AddNetworkInterfaceService().BuildServiceProvider().GetRequiredService<INetworkInterfaceService>();
        var inNamespace = service.GetAllNetworkInterfaces($"fs{veth.Id}");
        Assert.All(inNamespace.Where(n => n.Name == $"fb{veth.Id}"), n => Assert.Same(there, filters.Get(n)));
        Assert.All(inNamespace.Where(n => n.Name == "lo"), n => Assert.Null(filters.Get(n)));
        Assert.Equal(["fb" + veth.Id, "lo"], inNamespace.Select(n => n.Name).Distinct().Order());
        Assert.Same(NetworkInterfaceListenerFilter.Empty, none.Get(inNamespace[0]));
    }
}
