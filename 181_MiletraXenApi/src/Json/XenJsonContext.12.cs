/*
 * Declares a compile-time System.Text.Json serializer context for the Xen API model, so pool,
 * host, VM, storage and network records can be read and written without runtime reflection.
 * Callers pass XenJsonContext.Default, or one of its generated type-info properties, to
 * JsonSerializer; the source generator emits these from the attributes below. Three kinds of root
 * types are registered: single model objects, dictionaries mapping a XenRef to its record, and
 * plain strings and string arrays. A root type has metadata in this context only if it is listed
 * here or reachable from a listed type.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Miletra.XenApi.Model;

namespace Miletra.XenApi.Json;

// These options apply to every listed type. SnakeCaseLower maps a property such as PowerState to
// the JSON name power_state. AllowReadingFromString lets a quoted number like "42" fill a numeric
// property. The attribute takes concrete converter types, so XenRefConverter appears once for each
// model type. A new model type referenced through XenRef needs its own entry here.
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
        typeof(XenRefConverter<Crashdump>),
    ])]
// XenRef<T> dictionaries as top-level types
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
// Model objects as top-level types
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
