/*
 * Supplies System.Text.Json contract metadata for XenRef wrappers around the model types Vbd, Vdi,
 * Vif and VLAN, as one part of the partial XenJsonContext. Each public property lazily caches a
 * JsonTypeInfo fetched through Options.GetTypeInfo. The matching Create_ method builds that info:
 * a converter registered on the options at run time takes precedence, and otherwise the object
 * info is assembled from a one-string constructor, a two-property initializer, a
 * constructor-parameter initializer and a direct serialize handler. Reads rebuild a reference from
 * its opaque string alone, and writes emit the opaque string plus the IsNull flag under names held
 * in the shared PropName_ fields.
 */
namespace Miletra.XenApi.Json
{
    using Miletra.XenApi.Model;
    public sealed partial class XenJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Writes a Vbd reference straight to the writer as a two-member object, using the same
        /// layout as the Vdi and Vif handlers below.
        /// </summary>
        private void XenRefVbdSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, XenRef<global::Miletra.XenApi.Model.Vbd> value)
        {
            // A null reference becomes the JSON null literal rather than an object, so readers of
            // the output must accept null wherever a reference can appear.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            // Example: a reference whose OpaqueRef is "x" and whose IsNull is false is written as
            // an object holding the string "x" under PropName_opaque_ref and false under
            // PropName_is_null, in that order.
            writer.WriteStartObject();
            writer.WriteString(PropName_opaque_ref, value.OpaqueRef);
            writer.WriteBoolean(PropName_is_null, value.IsNull);

            writer.WriteEndObject();
        }
        /// <summary>
        /// Describes the single constructor argument used when reading a Vbd reference: "opaqueRef"
        /// at position 0, with no default value and not nullable.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] XenRefVbdCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                Name = "opaqueRef",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            },
        };

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>> XenRefVdi
        {
            // The result is cached in _XenRefVdi after the first call, so later calls skip the
            // lookup; the cast holds because the type requested is exactly the generic argument of
            // the property.
            get => _XenRefVdi ?? (_XenRefVdi = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>)));
        }

        /// <summary>
        /// Builds the contract for XenRef&lt;Vdi&gt;. It runs with the options passed in, which can
        /// differ from this context's Options.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>> Create_XenRefVdi(global::System.Text.Json.JsonSerializerOptions options)
        {
            // When the helper reports a converter supplied at run time for this type, the info it
            // returns is used as is and none of the metadata below is built.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>> jsonTypeInfo))
            {
                // There is no parameterless creator, so every read goes through the string
                // constructor with args[0]. The property and parameter initializers are delegates
                // the library calls when it needs them. The property lambda ignores its argument
                // and closes over the outer options.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>((string)args[0]),
                    PropertyMetadataInitializer = _ => XenRefVdiPropInit(options),
                    ConstructorParameterMetadataInitializer = XenRefVdiCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, new global::System.Type[]{typeof(string)}, null),
                    SerializeHandler = XenRefVdiSerializeHandler,
                };

                // The object info is created here, but the property and constructor metadata are
                // built later through the delegates above.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>>(options, objectInfo);
                // Null leaves number handling at the type level unset, so the setting on the
                // options applies; neither member is numeric in any case.
                jsonTypeInfo.NumberHandling = null;
            }

            // Set on both branches, so the runtime-converter result is also marked as coming from
            // this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Describes the two readable members of XenRef&lt;Vdi&gt;. Neither has a setter, so reads
        /// can fill them only through the constructor.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] XenRefVdiPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The array length must equal the number of infos filled in below: OpaqueRef at index
            // 0 and IsNull at index 1.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];

            // The getter casts the boxed instance back to XenRef<Vdi>. JsonPropertyName is null,
            // so the JSON name comes from PropertyName together with any naming policy on the
            // options.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>),
                Converter = null,
                Getter = static obj => ((global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>)obj).OpaqueRef,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OpaqueRef",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>).GetProperty("OpaqueRef", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            // CreatePropertyInfo binds this description to the options.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);
            // Declares that the OpaqueRef getter does not return null for nullable-annotation
            // checks; IsNull needs no such flag because bool cannot be null.
            properties[0].IsGetNullable = false;

            // IsNull has no setter and does not match the single constructor parameter, so on a
            // read its value comes from the object the constructor builds rather than from the
            // JSON.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>),
                Converter = null,
                Getter = static obj => ((global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>)obj).IsNull,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsNull",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vdi>).GetProperty("IsNull", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Fills the second and last slot; a third member would also require the array above to
            // grow.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

            return properties;
        }

        /// <summary>
        /// Direct writer for XenRef&lt;Vdi&gt;. It writes the same two members the property
        /// metadata describes, but under the PropName_ field names.
        /// </summary>
        private void XenRefVdiSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, XenRef<global::Miletra.XenApi.Model.Vdi> value)
        {
            // Null in, JSON null out, with no object started.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            // The object is opened, given both members and closed in one pass; a member added to
            // the metadata must also be written here to keep both ways of writing the same.
            writer.WriteStartObject();
            writer.WriteString(PropName_opaque_ref, value.OpaqueRef);
            writer.WriteBoolean(PropName_is_null, value.IsNull);

            writer.WriteEndObject();
        }
        /// <summary>
        /// The parameter name "opaqueRef" is what JSON members are matched against when a Vdi
        /// reference is read and passed to the constructor.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] XenRefVdiCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                Name = "opaqueRef",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            },
        };

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>> XenRefVif
        {
            // Lazily caches the Vif contract in _XenRefVif, as XenRefVdi does.
            get => _XenRefVif ?? (_XenRefVif = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>)));
        }

        /// <summary>
        /// Same steps as Create_XenRefVdi, with Vif as the type argument throughout.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>> Create_XenRefVif(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A converter found on the options at run time replaces the metadata built in this
            // branch.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>> jsonTypeInfo))
            {
                // Reading a Vif reference builds it from args[0] cast to string; the other
                // delegates point at the Vif initializers and handler.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>((string)args[0]),
                    PropertyMetadataInitializer = _ => XenRefVifPropInit(options),
                    ConstructorParameterMetadataInitializer = XenRefVifCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, new global::System.Type[]{typeof(string)}, null),
                    SerializeHandler = XenRefVifSerializeHandler,
                };

                // Property and constructor metadata are produced later through the initializer
                // delegates.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            // Records this context as the producer of the info on both branches.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// OpaqueRef and IsNull metadata for XenRef&lt;Vif&gt;, in the same slot order as the Vdi
        /// version.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] XenRefVifPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // Two slots, one for each info below.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>),
                Converter = null,
                Getter = static obj => ((global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>)obj).OpaqueRef,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OpaqueRef",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>).GetProperty("OpaqueRef", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            // OpaqueRef is read through a static getter that casts the boxed object to
            // XenRef<Vif>.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);
            // Marks the string getter as not returning null.
            properties[0].IsGetNullable = false;

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>),
                Converter = null,
                Getter = static obj => ((global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>)obj).IsNull,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsNull",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.Vif>).GetProperty("IsNull", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            // IsNull is write-only in this contract: no setter and no matching constructor
            // parameter.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

            return properties;
        }

        /// <summary>
        /// Writes null for a null reference, otherwise the opaque string and the IsNull flag under
        /// the PropName_ names.
        /// </summary>
        private void XenRefVifSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, XenRef<global::Miletra.XenApi.Model.Vif> value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            writer.WriteString(PropName_opaque_ref, value.OpaqueRef);
            writer.WriteBoolean(PropName_is_null, value.IsNull);

            writer.WriteEndObject();
        }
        /// <summary>
        /// Single string parameter at position 0, required and not nullable, used when reading a
        /// Vif reference.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] XenRefVifCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                Name = "opaqueRef",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
                IsNullable = false,
            },
        };

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>> XenRefVLAN
        {
            // Caches the VLAN contract in _XenRefVLAN after the first lookup through Options.
            get => _XenRefVLAN ?? (_XenRefVLAN = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>)));
        }

        /// <summary>
        /// Builds the XenRef&lt;VLAN&gt; contract from the VLAN-named initializers and serialize
        /// handler.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>> Create_XenRefVLAN(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A converter supplied on the options at run time takes precedence, and the metadata
            // below is then not built.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>> jsonTypeInfo))
            {
                // A VLAN reference is created only through its string constructor, so a payload
                // with no matching opaque-reference member gives the constructor no string to work
                // with.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>((string)args[0]),
                    PropertyMetadataInitializer = _ => XenRefVLANPropInit(options),
                    ConstructorParameterMetadataInitializer = XenRefVLANCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, new global::System.Type[]{typeof(string)}, null),
                    SerializeHandler = XenRefVLANSerializeHandler,
                };

                // Creates the object info; the nested metadata comes later from the delegates.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Miletra.XenApi.Json.XenRef<global::Miletra.XenApi.Model.VLAN>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            // Ties the returned info to this context regardless of which branch produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
