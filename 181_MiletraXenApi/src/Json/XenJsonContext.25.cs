/*
 * Declares a System.Text.Json source-generated serializer context for the model types in
 * Miletra.XenApi.Model. It generates serialization metadata for each record type, and for
 * dictionaries that map a typed reference to its record, so a whole keyed collection can be read
 * in one call. Shared options apply to every generated type: snake_case names, numbers accepted
 * from JSON strings, and custom converters for dates and typed references.
 */
using Miletra.XenApi.Model;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json;

// SnakeCaseLower maps a property such as PowerState to power_state in both directions.
// AllowReadingFromString lets a quoted value like "42" be read into a numeric property, while
// numbers are still written unquoted. Each closed XenRefConverter<T> is listed on its own because
// the options take concrete converter types, so a new model type whose references appear in JSON
// needs an entry here. A new root type, or a new dictionary shape, also needs its own
// JsonSerializable attribute below, or the context will have no metadata for it.
[JsonSourceGenerationOptions(
    PropertyNamingPolicy = JsonKnownNamingPolicy.SnakeCaseLower,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    Converters = [
        typeof(XenDateTimeConverter),
        typeof(XenRefConverter<Pool>),
        typeof(XenRefConverter<Host>),
        typeof(XenRefConverter<HostMetrics>),
        typeof(XenRefConverter<HostCpu>),
        typeof(XenRefConverter<HostCrashDump>),
        typeof(XenRefConverter<HostPatch>),
        typeof(XenRefConverter<PoolPatch>),
        typeof(XenRefConverter<SR>),
        typeof(XenRefConverter<Pbd>),
        typeof(XenRefConverter<Pci>),
        typeof(XenRefConverter<Pif>),
        typeof(XenRefConverter<PifMetrics>),
        typeof(XenRefConverter<Vif>),
        typeof(XenRefConverter<Vdi>),
        typeof(XenRefConverter<Vbd>),
        typeof(XenRefConverter<VM>),
        typeof(XenRefConverter<VMMetrics>),
        typeof(XenRefConverter<VMGuestMetrics>),
        typeof(XenRefConverter<VMAppliance>),
        typeof(XenRefConverter<Network>),
        typeof(XenRefConverter<Session>),
        typeof(XenRefConverter<Bond>),
        typeof(XenRefConverter<VLAN>),
        typeof(XenRefConverter<Tunnel>),
        typeof(XenRefConverter<Blob>),
        typeof(XenRefConverter<DrTask>),
        typeof(XenRefConverter<Crashdump>)
    ]
)]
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
