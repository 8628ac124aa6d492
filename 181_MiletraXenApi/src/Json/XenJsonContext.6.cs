using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json;

/// <summary>
/// Source-generated JSON serializer context for all XenAPI model types.
/// Pre-compiles serialization/deserialization logic at build time for AOT and better startup performance.
/// </summary>
[JsonSourceGenerationOptions(
    PropertyNamingPolicy = JsonKnownNamingPolicy.SnakeCaseLower,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    Converters = [
        typeof(XenDateTimeConverter),
        typeof(XenRefConverter<Model.Pool>),
        typeof(XenRefConverter<Model.Host>),
        typeof(XenRefConverter<Model.HostMetrics>),
        typeof(XenRefConverter<Model.HostCpu>),
        typeof(XenRefConverter<Model.HostCrashDump>),
        typeof(XenRefConverter<Model.HostPatch>),
        typeof(XenRefConverter<Model.PoolPatch>),
        typeof(XenRefConverter<Model.SR>),
        typeof(XenRefConverter<Model.Pbd>),
        typeof(XenRefConverter<Model.Pci>),
        typeof(XenRefConverter<Model.Pif>),
        typeof(XenRefConverter<Model.PifMetrics>),
        typeof(XenRefConverter<Model.Vif>),
        typeof(XenRefConverter<Model.Vdi>),
        typeof(XenRefConverter<Model.Vbd>),
        typeof(XenRefConverter<Model.VM>),
        typeof(XenRefConverter<Model.VMMetrics>),
        typeof(XenRefConverter<Model.VMGuestMetrics>),
        typeof(XenRefConverter<Model.VMAppliance>),
        typeof(XenRefConverter<Model.Network>),
        typeof(XenRefConverter<Model.Session>),
        typeof(XenRefConverter<Model.Bond>),
        typeof(XenRefConverter<Model.VLAN>),
        typeof(XenRefConverter<Model.Tunnel>),
        typeof(XenRefConverter<Model.Blob>),
        typeof(XenRefConverter<Model.DrTask>),
        typeof(XenRefConverter<Model.Crashdump>)
    ]
)]
// Dictionary types used in API responses
[JsonSerializable(typeof(Dictionary<XenRef<Model.Pool>, Model.Pool>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.Host>, Model.Host>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.HostMetrics>, Model.HostMetrics>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.VM>, Model.VM>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.Vbd>, Model.Vbd>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.SR>, Model.SR>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.Pif>, Model.Pif>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.Vif>, Model.Vif>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.Network>, Model.Network>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.VMAppliance>, Model.VMAppliance>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.HostCpu>, Model.HostCpu>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.HostCrashDump>, Model.HostCrashDump>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.Pci>, Model.Pci>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.HostPatch>, Model.HostPatch>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.PoolPatch>, Model.PoolPatch>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.Pbd>, Model.Pbd>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.Vdi>, Model.Vdi>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.PifMetrics>, Model.PifMetrics>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.VMMetrics>, Model.VMMetrics>))]
[JsonSerializable(typeof(Dictionary<XenRef<Model.VMGuestMetrics>, Model.VMGuestMetrics>))]
// Root model types
[JsonSerializable(typeof(Model.Pool))]
[JsonSerializable(typeof(Model.Host))]
[JsonSerializable(typeof(Model.HostMetrics))]
[JsonSerializable(typeof(Model.VM))]
[JsonSerializable(typeof(Model.Vbd))]
[JsonSerializable(typeof(Model.SR))]
[JsonSerializable(typeof(Model.Pif))]
[JsonSerializable(typeof(Model.Vif))]
[JsonSerializable(typeof(Model.Network))]
[JsonSerializable(typeof(Model.VMAppliance))]
[JsonSerializable(typeof(Model.HostCpu))]
[JsonSerializable(typeof(Model.HostCrashDump))]
[JsonSerializable(typeof(Model.Pci))]
[JsonSerializable(typeof(Model.HostPatch))]
[JsonSerializable(typeof(Model.PoolPatch))]
[JsonSerializable(typeof(Model.Pbd))]
[JsonSerializable(typeof(Model.Vdi))]
[JsonSerializable(typeof(Model.PifMetrics))]
[JsonSerializable(typeof(Model.VMMetrics))]
[JsonSerializable(typeof(Model.VMGuestMetrics))]
// Primitive types
[JsonSerializable(typeof(string))]
[JsonSerializable(typeof(string[]))]
public sealed partial class XenJsonContext : JsonSerializerContext;
