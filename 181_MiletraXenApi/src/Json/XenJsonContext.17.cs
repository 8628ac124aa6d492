/*
 * Declares a compile-time System.Text.Json context that reads and writes the Xen model records and
 * the maps of them keyed by XenRef<T>. The source generator fills in the rest of this partial
 * class, producing metadata for each registered root type and for every type reachable from one.
 * The options below apply to all of them. Any XenRef<T> property or dictionary key is handled by
 * the XenRefConverter registered for that T. Timestamps go through XenDateTimeConverter.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Miletra.XenApi.Model;

namespace Miletra.XenApi.Json;

// Dictionary keys of type XenRef<T> are read and written through the matching XenRefConverter<T>
// in the options list, so each map type here needs that converter. Root types with no metadata
// fail when serialized through this context, unless they are reachable from a registered type.
// SnakeCaseLower maps a property such as NameLabel to "name_label". AllowReadingFromString accepts
// a quoted "42" for a numeric property, while writing still emits 42. Converters for Session,
// Bond, VLAN and the other types not listed as roots take effect wherever those references appear
// inside the registered models.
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
    ])]
public sealed partial class XenJsonContext : JsonSerializerContext;
