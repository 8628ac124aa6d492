// The sensor's start: the services the scanners take that belong to the sensor host (its identity, its credential
// key, the local address lookup, the open-port check, logging), then the scanners' own registrations.
using System.Security.Cryptography;
using MassTransit;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Common.IpAddress;
using Miletra.Discovery.Common.Logging;
using Miletra.Discovery.Common.Security;
using Miletra.Discovery.Sensor.Identity;
using Miletra.IT.Sensor.Common.Clients.OpenPorts;
using Miletra.IT.Sensor.Unix;
using Miletra.ActiveDirectoryScanning;
using Miletra.Discovery.Model.Scan.ScanOptions;
using Miletra.Discovery.ScanQueue;

namespace Miletra.IT.Sensor.Host;

/// <summary>The sensor's key pair: credentials handed to the sensor are encrypted for it, and it decrypts them.</summary>
public sealed class SensorCredentialSecurityOptions : ICredentialSecurityOptions
{
    public RSA RsaKey { get; } = RSA.Create(2048);
}

/// <summary>The sensor's id: this machine's /etc/machine-id, or a fixed id from the setting "SensorId".</summary>
public sealed class MachineSensorIdentificationProvider(Guid? configured = null) : ISensorIdentificationProvider
{
    public Guid GetSensorId()
    {
        if (configured is { } id)
            return id;
        var machineId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : null;
        return Guid.TryParseExact(machineId, "N", out var guid) ? guid : Guid.Empty;
    }
}

/// <summary>The sensor's scan queue: scans a running scan starts (an AD scan's computers and printers) wait here.</summary>
public sealed class SensorScanQueue : IScanQueueManager<ScanOptions>
{
    private readonly System.Collections.Concurrent.ConcurrentQueue<ScanQueueItem<ScanOptions>> _items = new();

    public IReadOnlyCollection<ScanQueueItem<ScanOptions>> Items => _items;

    public bool TryEnqueueAsChildScan(ScanQueueItem<ScanOptions> item)
    {
        _items.Enqueue(item);
        return true;
    }
}

public static class SensorServices
{
    public static ServiceProvider Build(LogLevel logLevel = LogLevel.Warning, Guid? sensorId = null) =>
        new ServiceCollection()
            .AddLogging(b => b.AddSimpleConsole(o => o.SingleLine = true).SetMinimumLevel(logLevel)
                .AddFilter((category, level) => level >= logLevel))
            .AddSingleton(typeof(ISectionLogger<>), typeof(SectionLogger<>))
            .AddSingleton<IIpAddressDataProvider, IpAddressDataProvider>()
            .AddSingleton<ICredentialSecurityOptions, SensorCredentialSecurityOptions>()
            .AddSingleton<ISensorIdentificationProvider>(new MachineSensorIdentificationProvider(sensorId))
            .AddSingleton<IOpenPortClient, TcpOpenPortClient>()
            .AddTransient<IDataSource, ShellDataSource>()
            .AddUnixScanning()
            .AddSingleton<SensorScanQueue>()
            .AddSingleton<IScanQueueManager<ScanOptions>>(sp => sp.GetRequiredService<SensorScanQueue>())
            .AddActiveDirectoryScanning()
            .AddMediator(m => m.AddConsumer<Miletra.IT.Sensor.Unix.Consumers.GetUnixOsVersionConsumer>())
            .BuildServiceProvider();
}
