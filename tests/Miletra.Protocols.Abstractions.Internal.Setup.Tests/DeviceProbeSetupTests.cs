using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Extensions.DependencyInjection;
using Miletra.FluentResults;
using Miletra.MacTools;
using Miletra.Protocols.Abstractions.Interfaces;
using Miletra.Protocols.Abstractions.Internal.Setup;
using Miletra.Protocols.Abstractions.Models;

public class DeviceProbeSetupTests
{
    private sealed class EchoSettings : IDefaultSettings
    {
        public static IDefaultSettings Default { get; } = new EchoSettings();
        public string Protocol => "echo";
        public ScannerSettings ScannerSettings { get; } = new() { Retry = 2 };
    }

    /// <summary>Answers with the target's address and the MAC it was built with.</summary>
    private sealed class EchoProbe : IDeviceProbe
    {
        public Task<Result<TargetInfo>> ProbeAsync(IPAddress ipAddress, ScannerSettings settings, CancellationToken cancellationToken)
            => Task.FromResult(Result.Ok(new TargetInfo { IpAddress = ipAddress, MacAddress = MacAddress.FromPhysicalAddress(PhysicalAddress.Parse("00-50-56-01-02-03")) }));
    }

    private sealed class OtherProbe : IDeviceProbe
    {
        public Task<Result<TargetInfo>> ProbeAsync(IPAddress ipAddress, ScannerSettings settings, CancellationToken cancellationToken)
            => Task.FromResult(Result.Fail<TargetInfo>("other"));
    }

    [Fact]
    public async Task A_probe_is_resolved_by_its_protocol_with_its_settings()
    {
        var provider = new ServiceCollection()
            .ConfigureDeviceProbe<EchoProbe>(EchoSettings.Default, ServiceLifetime.Singleton)
            .BuildServiceProvider();

        var probe = provider.GetRequiredKeyedService<IDeviceProbe>("echo");
        var settings = (IDefaultSettings)provider.GetRequiredKeyedService(typeof(IDefaultSettings), "echo");
        var result = await probe.ProbeAsync(IPAddress.Loopback, settings.ScannerSettings, CancellationToken.None);

        Assert.True(result.IsSuccess);
        Assert.Equal(2, settings.ScannerSettings.Retry);
        Assert.Equal("TargetInfo { IpAddress = 127.0.0.1, MacAddress = 00:50:56:01:02:03, Vendor = , DeviceName =  }", result.Value.ToString());
    }

    [Fact]
    public void A_second_implementation_for_one_protocol_is_refused()
    {
        var services = new ServiceCollection()
            .ConfigureDeviceProbe<EchoProbe>(EchoSettings.Default, ServiceLifetime.Transient)
            .ConfigureDeviceProbe<EchoProbe>(EchoSettings.Default, ServiceLifetime.Transient); // the same again is kept once
        Assert.Single(services, d => d.ServiceType == typeof(IDeviceProbe));
        Assert.Throws<InvalidOperationException>(() => services.ConfigureDeviceProbe<OtherProbe>(EchoSettings.Default, ServiceLifetime.Transient));
    }
}
