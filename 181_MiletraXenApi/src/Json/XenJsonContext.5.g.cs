#nullable enable
#pragma warning disable CS0162 // Unreachable code
#pragma warning disable CS0219 // Variable assigned but never used
#pragma warning disable CS8601 // Possible null reference assignment
namespace Miletra.XenApi.Json
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Text.Json.SourceGeneration", "10.0.14.42308")]
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(PropertyNamingPolicy = global::System.Text.Json.Serialization.JsonKnownNamingPolicy.SnakeCaseLower, NumberHandling = global::System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString, Converters = new global::System.Type[] {
    typeof(Miletra.XenApi.Json.XenDateTimeConverter),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Pool>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Host>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.HostMetrics>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.HostCpu>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.HostCrashDump>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.HostPatch>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.PoolPatch>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.SR>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Pbd>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Pci>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Pif>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.PifMetrics>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Vif>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Vdi>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Vbd>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.VM>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.VMMetrics>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.VMGuestMetrics>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.VMAppliance>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Network>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Session>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Bond>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.VLAN>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Tunnel>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Blob>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.DrTask>),
    typeof(Miletra.XenApi.Json.XenRefConverter<Miletra.XenApi.Model.Crashdump>),
    })]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.Pool>, Miletra.XenApi.Model.Pool>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.Host>, Miletra.XenApi.Model.Host>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.HostMetrics>, Miletra.XenApi.Model.HostMetrics>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.VM>, Miletra.XenApi.Model.VM>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.Vbd>, Miletra.XenApi.Model.Vbd>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.SR>, Miletra.XenApi.Model.SR>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.Pif>, Miletra.XenApi.Model.Pif>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.Vif>, Miletra.XenApi.Model.Vif>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.Network>, Miletra.XenApi.Model.Network>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.VMAppliance>, Miletra.XenApi.Model.VMAppliance>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.HostCpu>, Miletra.XenApi.Model.HostCpu>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.HostCrashDump>, Miletra.XenApi.Model.HostCrashDump>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.Pci>, Miletra.XenApi.Model.Pci>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.HostPatch>, Miletra.XenApi.Model.HostPatch>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.PoolPatch>, Miletra.XenApi.Model.PoolPatch>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.Pbd>, Miletra.XenApi.Model.Pbd>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.Vdi>, Miletra.XenApi.Model.Vdi>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.PifMetrics>, Miletra.XenApi.Model.PifMetrics>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.VMMetrics>, Miletra.XenApi.Model.VMMetrics>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<Miletra.XenApi.XenRef<Miletra.XenApi.Model.VMGuestMetrics>, Miletra.XenApi.Model.VMGuestMetrics>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.Pool))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.Host))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.HostMetrics))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.VM))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.Vbd))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.SR))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.Pif))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.Vif))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.Network))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.VMAppliance))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.HostCpu))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.HostCrashDump))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.Pci))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.HostPatch))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.PoolPatch))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.Pbd))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.Vdi))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.PifMetrics))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.VMMetrics))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Miletra.XenApi.Model.VMGuestMetrics))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(string))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(string[]))]
    public sealed partial class XenJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext
    {
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>>? _ListXenRefPci;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>>? _ListXenRefPif;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>>? _ListXenRefTunnel;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>>? _ListXenRefVbd;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>>? _ListXenRefVdi;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>>? _ListXenRefVif;
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.VLAN>>>? _ListXenRefVLAN;

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Model.Pbd> Pbd { get; }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Model.Pci> Pci { get; }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Model.Pif> Pif { get; }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Model.Vbd> Vbd { get; }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Model.Vdi> Vdi { get; }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Model.Vif> Vif { get; }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pbd>>> Create_ListXenRefPbd(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pbd>>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pbd>>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pbd>>> objectInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pbd>>(),
                    SerializeHandler = ListXenRefPbdSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pbd>>, global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pbd>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void ListXenRefPbdSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pbd>>? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                XenRefPbdSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>> ListXenRefPci
        {
            get => _ListXenRefPci ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>> Create_ListXenRefPci(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>> objectInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>(),
                    SerializeHandler = ListXenRefPciSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>, global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void ListXenRefPciSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pci>>? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                XenRefPciSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>> ListXenRefPif
        {
            get => _ListXenRefPif ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>> Create_ListXenRefPif(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>> objectInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>(),
                    SerializeHandler = ListXenRefPifSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>, global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void ListXenRefPifSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Pif>>? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                XenRefPifSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>> ListXenRefTunnel
        {
            get => _ListXenRefTunnel ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>> Create_ListXenRefTunnel(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>> objectInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>(),
                    SerializeHandler = ListXenRefTunnelSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>, global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void ListXenRefTunnelSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Tunnel>>? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                XenRefTunnelSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>> ListXenRefVbd
        {
            get => _ListXenRefVbd ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>> Create_ListXenRefVbd(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>> objectInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>(),
                    SerializeHandler = ListXenRefVbdSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>, global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void ListXenRefVbdSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vbd>>? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                XenRefVbdSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>> ListXenRefVdi
        {
            get => _ListXenRefVdi ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>> Create_ListXenRefVdi(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>> objectInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>(),
                    SerializeHandler = ListXenRefVdiSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>, global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void ListXenRefVdiSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vdi>>? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                XenRefVdiSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>> ListXenRefVif
        {
            get => _ListXenRefVif ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>> Create_ListXenRefVif(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>> objectInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>(),
                    SerializeHandler = ListXenRefVifSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>, global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void ListXenRefVifSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.Vif>>? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                XenRefVifSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.VLAN>>> ListXenRefVLAN
        {
            get => _ListXenRefVLAN ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.VLAN>>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Miletra.XenApi.XenRef<global::Miletra.XenApi.Model.VLAN>>));
        }
    }
}
#pragma warning restore CS0162
#pragma warning restore CS0219
#pragma warning restore CS8601
#nullable restore
