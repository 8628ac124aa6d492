/*
 * Declares a System.Text.Json context whose code the source generator writes at compile time,
 * letting the API's model records be serialized and deserialized either one at a time or as
 * dictionaries that map each record's reference to the record. The generator fills in this partial
 * class with metadata for every type named in a JsonSerializable attribute and for the types those
 * reach through their properties. A root type missing from that list therefore fails at run time
 * when passed to this context. Options set in the class-level attribute apply to every type the
 * context handles, including the shared converters for dates and references.
 */
using Miletra.XenApi.Model;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json
{
    // SnakeCaseLower maps a property such as NameLabel to the JSON key name_label, both when
    // writing and when reading. AllowReadingFromString lets a number arrive quoted, so "42" reads
    // into an int or long field, while numbers are still written unquoted. Each XenRefConverter is
    // closed over one model type, so a reference to a new model type needs its own entry here.
    // Converters listed in these options apply to every type in the context. Plain string and
    // string array roots are also registered, for calls whose results carry no model record.
    [JsonSourceGenerationOptions(
        PropertyNamingPolicy = JsonKnownNamingPolicy.SnakeCaseLower,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        Converters = [typeof(XenDateTimeConverter),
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
                      typeof(XenRefConverter<Crashdump>)]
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
}
