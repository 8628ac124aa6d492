/*
 * Dependency-injection extension methods: one registers the S7 packet parser, and the other wires
 * up the network protocol client and the device and rack scanners.
 */
using System.Diagnostics.CodeAnalysis;
using Miletra.Protocols.OT.Common;
using Miletra.Protocols.SiemensS7.Passive;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.Protocols.SiemensS7;

#pragma warning disable CS1591

[ExcludeFromCodeCoverage]
public static class Setup
{
    public static IServiceCollection AddSiemensS7PacketParser(
        this IServiceCollection services)
    {
        #pragma warning disable CA1416
        // TryAdd leaves any earlier ISiemensS7Parser registration in place, and the transient
        // lifetime gives each resolution a new PacketParser.
        services.TryAddTransient<ISiemensS7Parser, PacketParser>();
        #pragma warning restore CA1416

        return services;
    }

    public static IServiceCollection AddSiemensS7Scanning(
        this IServiceCollection services)
    {
        Configuration.ConfigureNetworkProtocolClient(services);
        ScanDeviceRegistrar.AddNetworkProtocolScanner(services);
        ScanRackRegistrar.AddNetworkProtocolScanner(services);

        return services;
    }
}
