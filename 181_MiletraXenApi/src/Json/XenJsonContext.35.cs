using System.Collections.Generic;
using System.Text.Json.Serialization;
using Miletra.XenApi.Model;

namespace Miletra.XenApi.Json;

/// <summary>
/// Source-generated JSON context for the XenAPI model types. Property names are written
/// in snake_case, numbers may be read from strings, and the XenAPI date and
/// <c>XenRef&lt;T&gt;</c> converters are registered for the referenced model types.
/// </summary>
[JsonSourceGenerationOptions(
    PropertyNamingPolicy = JsonKnownNamingPolicy.SnakeCaseLower,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    Converters =
    [
        typeof(XenDateTimeConverter),
        // XenRef<R> converters, one entry per referenced model type.
        typeof(XenRefConverter<Miletra.XenApi.Model.Pool>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Host>),
        typeof(XenRefConverter<Miletra.XenApi.Model.HostMetrics>),
        typeof(XenRefConverter<Miletra.XenApi.Model.HostCpu>),
        typeof(XenRefConverter<Miletra.XenApi.Model.HostCrashDump>),
        typeof(XenRefConverter<Miletra.XenApi.Model.HostPatch>),
        typeof(XenRefConverter<Miletra.XenApi.Model.PoolPatch>),
        typeof(XenRefConverter<Miletra.XenApi.Model.SR>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Pbd>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Pci>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Pif>),
        typeof(XenRefConverter<Miletra.XenApi.Model.PifMetrics>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Vif>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Vdi>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Vbd>),
        typeof(XenRefConverter<Miletra.XenApi.Model.VM>),
        typeof(XenRefConverter<Miletra.XenApi.Model.VMMetrics>),
        typeof(XenRefConverter<Miletra.XenApi.Model.VMGuestMetrics>),
        typeof(XenRefConverter<Miletra.XenApi.Model.VMAppliance>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Network>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Session>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Bond>),
        typeof(XenRefConverter<Miletra.XenApi.Model.VLAN>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Tunnel>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Blob>),
        typeof(XenRefConverter<Miletra.XenApi.Model.DrTask>),
        typeof(XenRefConverter<Miletra.XenApi.Model.Crashdump>),
    ])]
[JsonSerializable(typeof(Dictionary<XenRef<Pool>, Pool>))]
[JsonSerializable(typeof(Dictionary<XenRef<Host>, Host>))]
[JsonSerializable(typeof(Dictionary<XenRef<HostMetrics>, HostMetrics>))]
[JsonSerializable(typeof(Dictionary<XenRef<VM>, VM>))]
[JsonSerializable(typeof(Dictionary<XenRef<Vbd>, Vbd>))]
[JsonSerializable(typeof(Dictionary<XenRef<SR>, SR>))]
[JsonSerializable(typeof(Dictionary<XenRef<Pif>, Pif>))]
[JsonSerializable(typeof(Dictionary<XenRef<Vif>, Vif>))]
[JsonSerializable(typeof(Dictionary<XenRef<Network>, Network>))]
[JsonSerializable(typeof(Dictionary<XenRef<VMAppliance>, VMAppliance>))]
[JsonSerializable(typeof(Dictionary<XenRef<HostCpu>, HostCpu>))]
[JsonSerializable(typeof(Dictionary<XenRef<HostCrashDump>, HostCrashDump>))]
[JsonSerializable(typeof(Dictionary<XenRef<Pci>, Pci>))]
[JsonSerializable(typeof(Dictionary<XenRef<HostPatch>, HostPatch>))]
[JsonSerializable(typeof(Dictionary<XenRef<PoolPatch>, PoolPatch>))]
[JsonSerializable(typeof(Dictionary<XenRef<Pbd>, Pbd>))]
[JsonSerializable(typeof(Dictionary<XenRef<Vdi>, Vdi>))]
[JsonSerializable(typeof(Dictionary<XenRef<PifMetrics>, PifMetrics>))]
[JsonSerializable(typeof(Dictionary<XenRef<VMMetrics>, VMMetrics>))]
[JsonSerializable(typeof(Dictionary<XenRef<VMGuestMetrics>, VMGuestMetrics>))]
[JsonSerializable(typeof(Pool))]
[JsonSerializable(typeof(Host))]
[JsonSerializable(typeof(HostMetrics))]
[JsonSerializable(typeof(VM))]
[JsonSerializable(typeof(Vbd))]
[JsonSerializable(typeof(SR))]
[JsonSerializable(typeof(Pif))]
[JsonSerializable(typeof(Vif))]
[JsonSerializable(typeof(Network))]
[JsonSerializable(typeof(VMAppliance))]
[JsonSerializable(typeof(HostCpu))]
[JsonSerializable(typeof(HostCrashDump))]
[JsonSerializable(typeof(Pci))]
[JsonSerializable(typeof(HostPatch))]
[JsonSerializable(typeof(PoolPatch))]
[JsonSerializable(typeof(Pbd))]
[JsonSerializable(typeof(Vdi))]
[JsonSerializable(typeof(PifMetrics))]
[JsonSerializable(typeof(VMMetrics))]
[JsonSerializable(typeof(VMGuestMetrics))]
[JsonSerializable(typeof(string))]
[JsonSerializable(typeof(string[]))]
public sealed partial class XenJsonContext : JsonSerializerContext;
