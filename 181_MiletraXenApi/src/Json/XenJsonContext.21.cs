/*
 * Declares a System.Text.Json source-generated serializer context, so that Xen model records,
 * dictionaries of those records keyed by XenRef, and plain strings and string arrays are read and
 * written from metadata built at compile time instead of by reflection. The class body is empty
 * because the generator fills in the partial class from the attributes above it. Callers pass this
 * context, or one of its generated type-info properties, to JsonSerializer. A type that is neither
 * listed nor reachable from a listed type has no metadata here. Each dictionary entry lets a whole
 * map from references to records be read in one call, and each record type is also registered on
 * its own.
 */
using Miletra.XenApi.Model;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json
{
    // These options apply to every type this context generates. SnakeCaseLower maps a property
    // named NameLabel to the JSON key name_label. AllowReadingFromString lets a number sent as the
    // string "42" deserialize into an int 42, while writing still emits a bare number. The listed
    // converters take precedence over built-in handling for the types they convert:
    // XenDateTimeConverter for its date type, and one XenRefConverter per model type for XenRef
    // values of that type. A XenRef of a model type missing from this list gets no custom
    // converter from this context, so a new model type needs its own converter entry here.
    [JsonSourceGenerationOptions(
        PropertyNamingPolicy = JsonKnownNamingPolicy.SnakeCaseLower,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        Converters = new[] {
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
        }
    )]
    // Dictionaries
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
    // Records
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
    // Common types
    [JsonSerializable(typeof(string))]
    [JsonSerializable(typeof(string[]))]
    public sealed partial class XenJsonContext : JsonSerializerContext
    {
    }
}
