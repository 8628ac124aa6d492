/*
 * Supplies System.Text.Json metadata for XenRef wrappers around HostCpu, HostCrashDump and
 * HostMetrics, as part of the partial XenJsonContext. Each Create_ method first defers to a
 * converter registered in the options for that exact type. Otherwise it assembles object metadata
 * from a property initializer, a constructor-parameter initializer and a direct serialize handler.
 * Reading builds each reference through its single string constructor, so OpaqueRef is the only
 * value carried in from JSON, while writing emits OpaqueRef and IsNull. The public accessors fetch
 * metadata through Options once and keep it in a field for later calls.
 */
#pragma warning disable CS8618, CS1591, SYSLIB1222

namespace Miletra.XenApi.Json
{
    using Miletra.XenApi.Model;
    using System;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;

    public sealed partial class XenJsonContext : JsonSerializerContext
    {
        /// <summary>
        /// Builds the metadata for XenRef&lt;HostCpu&gt;. The other two reference types below
        /// repeat the same steps, so a change to one usually needs the same change in the others.
        /// </summary>
        private JsonTypeInfo<XenRef<HostCpu>> Create_XenRefHostCpu(JsonSerializerOptions options)
        {
            // A converter for this exact type found in the options wins. Its metadata is used as
            // it is and none of the object setup below runs, so the property list and serialize
            // handler are bypassed.
            if (!TryGetTypeInfoForRuntimeCustomConverter<XenRef<global::Miletra.XenApi.Model.HostCpu>>(options, out JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.HostCpu>> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<XenRef<global::Miletra.XenApi.Model.HostCpu>>
                {
                    // With no parameterless creator, deserialization can only make an instance
                    // through the string constructor. args[0] holds the value bound to the
                    // position-0 parameter described by the constructor-parameter initializer.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new XenRef<global::Miletra.XenApi.Model.HostCpu>((string)args[0]),
                    PropertyMetadataInitializer = _ => XenRefHostCpuPropInit(options),
                    ConstructorParameterMetadataInitializer = XenRefHostCpuCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.HostCpu>).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, new System.Type[]{typeof(string)}, modifiers: null),
                    SerializeHandler = XenRefHostCpuSerializeHandler
                };

                // The property and parameter initializers are passed as delegates, so their lists
                // are built when the library first asks for them rather than at this call.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<XenRef<global::Miletra.XenApi.Model.HostCpu>>(options, objectInfo);
                // A null value means no per-type number handling, so the options' setting applies.
                // Neither property is numeric in any case.
                jsonTypeInfo.NumberHandling = default(JsonNumberHandling?);
            }

            // This is set on both paths, including a converter-backed result, so the returned
            // metadata is always recorded as coming from this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Describes the two readable properties of XenRef&lt;HostCpu&gt;. The array order,
        /// OpaqueRef then IsNull, matches the order in which the serialize handler writes them.
        /// </summary>
        private static JsonPropertyInfo[] XenRefHostCpuPropInit(JsonSerializerOptions options)
        {
            // The array has exactly two slots. Adding a property to the reference type means
            // growing this array, filling the new slot, and writing the property in the serialize
            // handler too.
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.HostCpu>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.HostCpu>)obj).OpaqueRef,
                Setter = null,
                IgnoreCondition = default(JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling?),
                PropertyName = "OpaqueRef",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.HostCpu>).GetProperty("OpaqueRef", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: System.Array.Empty<System.Type>(), modifiers: null),
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
            // Marks the OpaqueRef getter as returning a non-null string for the serializer's
            // nullability checks. IsNull is a bool and needs no such flag.
            properties[0].IsGetNullable = false;

            // IsNull has no setter and no constructor parameter maps to it, so it is only ever
            // written. An IsNull value in incoming JSON cannot reach the object.
            var info1 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.HostCpu>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.HostCpu>)obj).IsNull,
                Setter = null,
                IgnoreCondition = default(JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling?),
                PropertyName = "IsNull",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.HostCpu>).GetProperty("IsNull", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: System.Array.Empty<System.Type>(), modifiers: null),
            };
            // The getters cast the boxed object to XenRef<HostCpu>. Handing them any other type
            // would throw an InvalidCastException instead of returning a value.
            properties[1] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info1);

            return properties;
        }

        /// <summary>
        /// The library uses this direct writer in place of the metadata-driven path when it chooses
        /// that route. It reads the two getters itself, so it must be kept in step with the
        /// property list above.
        /// </summary>
        private void XenRefHostCpuSerializeHandler(Utf8JsonWriter writer, XenRef<global::Miletra.XenApi.Model.HostCpu>? value)
        {
            // A null reference is written as a JSON null, not as an empty object.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            // For example, a reference with OpaqueRef "x" and IsNull false becomes an object that
            // maps the name held in PropName_opaque_ref to "x" and the name held in
            // PropName_is_null to false.
            writer.WriteStartObject();
            writer.WriteString(PropName_opaque_ref, ((XenRef<global::Miletra.XenApi.Model.HostCpu>)value).OpaqueRef);
            writer.WriteBoolean(PropName_is_null, ((XenRef<global::Miletra.XenApi.Model.HostCpu>)value).IsNull);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Describes the single constructor parameter, so incoming JSON can be bound to it when an
        /// instance is created.
        /// </summary>
        private static JsonParameterInfoValues[] XenRefHostCpuCtorParamInit() => new JsonParameterInfoValues[]
        {
            new JsonParameterInfoValues
            {
                // This name must line up with the OpaqueRef property. The serializer binds
                // constructor parameters to properties by name, ignoring case, and that is how the
                // OpaqueRef value from JSON reaches args[0].
                Name = "opaqueRef",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            }
        };

        /// <summary>
        /// Returns the cached metadata and fetches it through Options on first use. If two threads
        /// call this at once, each may fetch and store a result, and whichever is stored last is
        /// kept.
        /// </summary>
        public JsonTypeInfo<XenRef<HostCrashDump>> XenRefHostCrashDump => _XenRefHostCrashDump ?? (_XenRefHostCrashDump = (JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.HostCrashDump>>)Options.GetTypeInfo(typeof(XenRef<global::Miletra.XenApi.Model.HostCrashDump>)));

        /// <summary>
        /// Follows the same path as the HostCpu version, for XenRef&lt;HostCrashDump&gt;. A
        /// converter in the options takes precedence; otherwise the object metadata is built with
        /// the string constructor as its only creator.
        /// </summary>
        private JsonTypeInfo<XenRef<HostCrashDump>> Create_XenRefHostCrashDump(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<XenRef<global::Miletra.XenApi.Model.HostCrashDump>>(options, out JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.HostCrashDump>> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<XenRef<global::Miletra.XenApi.Model.HostCrashDump>>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new XenRef<global::Miletra.XenApi.Model.HostCrashDump>((string)args[0]),
                    PropertyMetadataInitializer = _ => XenRefHostCrashDumpPropInit(options),
                    ConstructorParameterMetadataInitializer = XenRefHostCrashDumpCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.HostCrashDump>).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, new System.Type[]{typeof(string)}, modifiers: null),
                    SerializeHandler = XenRefHostCrashDumpSerializeHandler
                };

                // The initializers referenced above run lazily, so any problem in the property or
                // parameter lists shows up when the library first uses this metadata, not here.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<XenRef<global::Miletra.XenApi.Model.HostCrashDump>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = default(JsonNumberHandling?);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Holds the same two entries as for HostCpu, with getters that cast to
        /// XenRef&lt;HostCrashDump&gt;. Only OpaqueRef is flagged as non-nullable.
        /// </summary>
        private static JsonPropertyInfo[] XenRefHostCrashDumpPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.HostCrashDump>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.HostCrashDump>)obj).OpaqueRef,
                Setter = null,
                IgnoreCondition = default(JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling?),
                PropertyName = "OpaqueRef",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.HostCrashDump>).GetProperty("OpaqueRef", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: System.Array.Empty<System.Type>(), modifiers: null),
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
            properties[0].IsGetNullable = false;

            var info1 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.HostCrashDump>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.HostCrashDump>)obj).IsNull,
                Setter = null,
                IgnoreCondition = default(JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling?),
                PropertyName = "IsNull",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.HostCrashDump>).GetProperty("IsNull", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: System.Array.Empty<System.Type>(), modifiers: null),
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info1);

            return properties;
        }

        /// <summary>
        /// Writes a XenRef&lt;HostCrashDump&gt; the same way as the HostCpu handler: a JSON null
        /// for a null reference, and otherwise an object holding OpaqueRef and then IsNull.
        /// </summary>
        private void XenRefHostCrashDumpSerializeHandler(Utf8JsonWriter writer, XenRef<global::Miletra.XenApi.Model.HostCrashDump>? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            writer.WriteString(PropName_opaque_ref, ((XenRef<global::Miletra.XenApi.Model.HostCrashDump>)value).OpaqueRef);
            writer.WriteBoolean(PropName_is_null, ((XenRef<global::Miletra.XenApi.Model.HostCrashDump>)value).IsNull);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Declares a single string parameter at position 0. It matches the constructor that the
        /// object creator calls with args[0], and it is not nullable, so it has no default value.
        /// </summary>
        private static JsonParameterInfoValues[] XenRefHostCrashDumpCtorParamInit() => new JsonParameterInfoValues[]
        {
            new JsonParameterInfoValues
            {
                Name = "opaqueRef",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = default(string),
                IsNullable = false
            }
        };

        /// <summary>
        /// Cached accessor for XenRef&lt;HostMetrics&gt;. The cast assumes Options hands back
        /// metadata for exactly this type.
        /// </summary>
        public JsonTypeInfo<XenRef<HostMetrics>> XenRefHostMetrics => _XenRefHostMetrics ?? (_XenRefHostMetrics = (JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.HostMetrics>>)Options.GetTypeInfo(typeof(XenRef<global::Miletra.XenApi.Model.HostMetrics>)));

        /// <summary>
        /// Builds XenRef&lt;HostMetrics&gt; metadata on the same pattern, naming its own property
        /// initializer, constructor-parameter initializer and serialize handler.
        /// </summary>
        private JsonTypeInfo<XenRef<HostMetrics>> Create_XenRefHostMetrics(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<XenRef<global::Miletra.XenApi.Model.HostMetrics>>(options, out JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.HostMetrics>> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<XenRef<global::Miletra.XenApi.Model.HostMetrics>>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new XenRef<global::Miletra.XenApi.Model.HostMetrics>((string)args[0]),
                    PropertyMetadataInitializer = _ => XenRefHostMetricsPropInit(options),
                    ConstructorParameterMetadataInitializer = XenRefHostMetricsCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.HostMetrics>).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, new System.Type[]{typeof(string)}, modifiers: null),
                    SerializeHandler = XenRefHostMetricsSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<XenRef<global::Miletra.XenApi.Model.HostMetrics>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = default(JsonNumberHandling?);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Property list for XenRef&lt;HostMetrics&gt;, in the same OpaqueRef-then-IsNull order as
        /// the other two types.
        /// </summary>
        private static JsonPropertyInfo[] XenRefHostMetricsPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.HostMetrics>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.HostMetrics>)obj).OpaqueRef,
                Setter = null,
                IgnoreCondition = default(JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling?),
                PropertyName = "OpaqueRef",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.HostMetrics>).GetProperty("OpaqueRef", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: System.Array.Empty<System.Type>(), modifiers: null),
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
            // As with the other types, only the string getter is declared non-nullable. A null
            // OpaqueRef would conflict with that declaration when nullability is enforced.
            properties[0].IsGetNullable = false;

            var info1 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.HostMetrics>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.HostMetrics>)obj).IsNull,
                Setter = null,
                IgnoreCondition = default(JsonIgnoreCondition?),
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default(JsonNumberHandling?),
                PropertyName = "IsNull",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.HostMetrics>).GetProperty("IsNull", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: System.Array.Empty<System.Type>(), modifiers: null),
            };
            // Returns both entries to the property initializer delegate that
            // Create_XenRefHostMetrics registers. That delegate ignores its argument and uses the
            // options captured there.
            properties[1] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info1);

            return properties;
        }
    }
}
