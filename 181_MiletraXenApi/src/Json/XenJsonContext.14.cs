/*
 * Declares a System.Text.Json source-generated serializer context, so serialization metadata for
 * the listed model types is generated at compile time instead of being built by runtime
 * reflection. Each model type is registered both alone and as a dictionary keyed by its XenRef, so
 * a single record and a whole ref-to-record map can each be read or written. The string and
 * string-array entries cover plain text results. Callers pass XenJsonContext.Default, or one of
 * its generated type-info properties, to JsonSerializer.
 */
using Miletra.XenApi.Model;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json;

// These options apply to every registered type. SnakeCaseLower maps a property such as NameLabel
// to the JSON name "name_label". AllowReadingFromString lets a quoted value like "42" be read into
// a numeric property, while numbers are still written unquoted. A converter applies wherever its
// type appears in a registered object graph, so reference converters listed here without a
// matching root registration, such as Session or Bond, still take effect inside other models. A
// new model type needs its own JsonSerializable entries and a matching XenRefConverter to be
// handled the same way.
[JsonSourceGenerationOptions(
    PropertyNamingPolicy = JsonKnownNamingPolicy.SnakeCaseLower,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    Converters = new[]
    {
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
        typeof(XenRefConverter<Crashdump>),
    }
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
