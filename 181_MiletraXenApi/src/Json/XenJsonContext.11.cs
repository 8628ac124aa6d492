/*
 * Declares a compile-time System.Text.Json serialization context for the Xen API model types, so
 * that reading and writing them uses generated metadata instead of runtime reflection. It
 * registers each model record, a dictionary from XenRef<T> to that record for each of them, and
 * string and string[]. One set of options applies to every registered type: snake_case property
 * names, numbers accepted from JSON strings, and converters for dates and typed references. The
 * class body stays empty because the source generator fills in the rest of the partial class.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Miletra.XenApi.Model;
namespace Miletra.XenApi.Json;

// Only the types listed here get generated metadata, so a new model record needs its own entry and
// also its dictionary entry, or this context has no metadata for it. Under SnakeCaseLower a
// property named PowerState maps to the JSON key power_state. AllowReadingFromString lets a
// numeric field read "42" as the number 42. The converter list also covers XenRef<T> for types
// that have no entry here, such as Session, Bond and VLAN, so references to them inside registered
// records still get a matching converter.
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<Pool>, Pool>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<Host>, Host>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<HostMetrics>, HostMetrics>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<VM>, VM>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<Vbd>, Vbd>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<SR>, SR>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<Pif>, Pif>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<Vif>, Vif>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<Network>, Network>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<VMAppliance>, VMAppliance>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<HostCpu>, HostCpu>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<HostCrashDump>, HostCrashDump>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<Pci>, Pci>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<HostPatch>, HostPatch>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<PoolPatch>, PoolPatch>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<Pbd>, Pbd>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<Vdi>, Vdi>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<PifMetrics>, PifMetrics>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<VMMetrics>, VMMetrics>))]
[JsonSerializable(typeof(System.Collections.Generic.Dictionary<XenRef<VMGuestMetrics>, VMGuestMetrics>))]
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
[JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.SnakeCaseLower, NumberHandling = JsonNumberHandling.AllowReadingFromString, Converters = [typeof(XenDateTimeConverter), typeof(XenRefConverter<Pool>), typeof(XenRefConverter<Host>), typeof(XenRefConverter<HostMetrics>), typeof(XenRefConverter<HostCpu>), typeof(XenRefConverter<HostCrashDump>), typeof(XenRefConverter<HostPatch>), typeof(XenRefConverter<PoolPatch>), typeof(XenRefConverter<SR>), typeof(XenRefConverter<Pbd>), typeof(XenRefConverter<Pci>), typeof(XenRefConverter<Pif>), typeof(XenRefConverter<PifMetrics>), typeof(XenRefConverter<Vif>), typeof(XenRefConverter<Vdi>), typeof(XenRefConverter<Vbd>), typeof(XenRefConverter<VM>), typeof(XenRefConverter<VMMetrics>), typeof(XenRefConverter<VMGuestMetrics>), typeof(XenRefConverter<VMAppliance>), typeof(XenRefConverter<Network>), typeof(XenRefConverter<Session>), typeof(XenRefConverter<Bond>), typeof(XenRefConverter<VLAN>), typeof(XenRefConverter<Tunnel>), typeof(XenRefConverter<Blob>), typeof(XenRefConverter<DrTask>), typeof(XenRefConverter<Crashdump>)])]
public sealed partial class XenJsonContext : JsonSerializerContext
{
}
