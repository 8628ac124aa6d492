using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Miletra.Protocols.Abstractions.Internal.Setup;
using Miletra.Protocols.SiemensS7.Probes;
using Miletra.Protocols.SiemensS7.Series1200And1500;
using Miletra.Protocols.SiemensS7.Series300And400;

namespace Miletra.Protocols.SiemensS7;

/// <summary>
/// Device scan (S7-1200/1500 identity): the scanner, its per-scope steps, and the device probe registered through
/// 124 (keyed IDeviceProbe by <see cref="SiemensS7DeviceProbeSettings.Default"/>.Protocol).
/// </summary>
internal static class ScanDeviceRegistrar
{
    public static IServiceCollection AddNetworkProtocolScanner(IServiceCollection services)
    {
        services.TryAddSingleton<ISiemensS7Series1200And1500Scanner, SiemensS7Series1200And1500Scanner>();
        AddDeviceInfoSteps(services);
        services.ConfigureDeviceProbe<SiemensS7DeviceProbe>(SiemensS7DeviceProbeSettings.Default, ServiceLifetime.Singleton);
        return services;
    }

    internal static void AddDeviceInfoSteps(IServiceCollection services)
    {
        services.TryAddScoped<IVoidOperation, ConnectionSetupValidator>();
        services.TryAddScoped<SlotConnector>();
        services.TryAddScoped<ISlotConnector>(sp => sp.GetRequiredService<SlotConnector>());
        services.TryAddScoped<IConnectionValidator>(sp => sp.GetRequiredService<SlotConnector>());
        services.TryAddScoped<IPartInfoSource, PartInfoSource>();
        services.TryAddScoped<IRawInfoProvider, RawInfoProvider>();
        services.TryAddScoped<IMacAddressProvider, MacAddressProvider>();
        services.TryAddScoped<IDeviceInfoReader, SiemensS7DeviceInfoReader>();
        services.TryAddScoped<DeviceInfoScanner>();
        services.TryAddScoped<IDeviceInfoProvider>(sp => sp.GetRequiredService<DeviceInfoScanner>());
        services.TryAddScoped<IDeviceInfoScanner>(sp => sp.GetRequiredService<DeviceInfoScanner>());
    }
}

/// <summary>
/// Rack scan (S7-300/400 racks and modules): the scanner, the rack steps, and the deep scanner registered through
/// 124 (keyed IDeepScannerOt by <see cref="SiemensS7DeepScannerSettings.Default"/>.Protocol).
/// </summary>
internal static class ScanRackRegistrar
{
    public static IServiceCollection AddNetworkProtocolScanner(IServiceCollection services)
    {
        services.TryAddSingleton<ISiemensS7Series300And400Scanner, SiemensS7Series300And400Scanner>();
        ScanDeviceRegistrar.AddDeviceInfoSteps(services);
        services.TryAddScoped<IShortValueReader, ProtectionLevelReader>();
        services.TryAddScoped<IIntListReader, SdbListReader>();
        services.TryAddScoped<IRackConfigReader2, SiemensRackReader>();
        services.TryAddScoped<IRackScanner, RackConfigReader>();
        services.TryAddScoped<IRackConfigReader, CpuRackConfigReader>();
        services.TryAddScoped<IRackConfigFetcher, SiemensS7RackProvider>();
        services.ConfigureDeepScanner<SiemensS7DeepScanner>(SiemensS7DeepScannerSettings.Default, ServiceLifetime.Singleton);
        return services;
    }
}
