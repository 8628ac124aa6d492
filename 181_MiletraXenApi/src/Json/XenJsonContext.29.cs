/*
 * Declares a System.Text.Json source-generated serializer context, so that the model records, and
 * dictionaries mapping typed references to those records, can be read and written using metadata
 * generated at build time. The options attribute sets the naming, the number handling and the
 * converters applied to members of every listed type. Each JsonSerializable attribute names a root
 * type for which that metadata is produced. Callers hand this context, or one of its generated
 * type-info properties, to JsonSerializer.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Miletra.XenApi.Model;

namespace Miletra.XenApi.Json;

// Snake-case naming maps a property such as NameLabel to the key name_label, both when reading and
// when writing. AllowReadingFromString lets a quoted value such as "42" fill a numeric property on
// read, while numbers are still written unquoted. Each closed XenRefConverter covers only its own
// reference type, so a reference to a model type missing from this list would not go through any
// of these converters.
[JsonSourceGenerationOptions(
    PropertyNamingPolicy = JsonKnownNamingPolicy.SnakeCaseLower,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    Converters =
    [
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
