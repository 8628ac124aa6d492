using global::Miletra.XenApi.Json;
using global::Miletra.XenApi.Model;
using global::System;
using global::System.Buffers;
using global::System.Buffers.Text;
using global::System.Collections.Generic;
using global::System.Runtime.CompilerServices;
using global::System.Text.Json;
using global::System.Text.Json.Serialization;
using global::System.Text.Json.Serialization.Metadata;

#nullable disable

namespace Miletra.XenApi.Json
{
    /// <summary>
    /// Source-generated JSON serialization context for XenAPI types.
    /// </summary>
    public sealed partial class XenJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        private static JsonPropertyInfo[] XenRefPbdPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.Pbd>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.Pbd>)obj).OpaqueRef,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OpaqueRef",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.Pbd>).GetProperty("OpaqueRef", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            properties[0].IsGetNullable = false;

            var info1 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.Pbd>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.Pbd>)obj).IsNull,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsNull",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.Pbd>).GetProperty("IsNull", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            return properties;
        }

        private void XenRefPbdSerializeHandler(Utf8JsonWriter writer, XenRef<global::Miletra.XenApi.Model.Pbd> value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            writer.WriteString(global::Miletra.XenApi.Json.XenJsonContext.PropName_opaque_ref, value.OpaqueRef);
            writer.WriteBoolean(global::Miletra.XenApi.Json.XenJsonContext.PropName_is_null, value.IsNull);
            writer.WriteEndObject();
        }

        private static JsonParameterInfoValues[] XenRefPbdCtorParamInit()
        {
            return new JsonParameterInfoValues[]
            {
                new()
                {
                    Name = "opaqueRef",
                    ParameterType = typeof(string),
                    Position = 0,
                    HasDefaultValue = false,
                    DefaultValue = null,
                    IsNullable = false,
                }
            };
        }
        /// <summary>
        /// Metadata for type <see cref="XenRef{T}"/> of <see cref="global::Miletra.XenApi.Model.Pci"/>.
        /// </summary>
        public JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.Pci>> XenRefPci => (_XenRefPci ??= (JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.Pci>>)Options.GetTypeInfo(typeof(XenRef<global::Miletra.XenApi.Model.Pci>)));

        private JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.Pci>> Create_XenRefPci(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<XenRef<global::Miletra.XenApi.Model.Pci>>(options, out JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.Pci>> jsonTypeInfo))
            {
                JsonObjectInfoValues<XenRef<global::Miletra.XenApi.Model.Pci>> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new XenRef<global::Miletra.XenApi.Model.Pci>((string)args[0]),
                    PropertyMetadataInitializer = _ => XenRefPciPropInit(options),
                    ConstructorParameterMetadataInitializer = XenRefPciCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.Pci>).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, new global::System.Type[]{typeof(string)}, null),
                    SerializeHandler = XenRefPciSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<XenRef<global::Miletra.XenApi.Model.Pci>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] XenRefPciPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.Pci>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.Pci>)obj).OpaqueRef,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OpaqueRef",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.Pci>).GetProperty("OpaqueRef", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            properties[0].IsGetNullable = false;

            var info1 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.Pci>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.Pci>)obj).IsNull,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsNull",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.Pci>).GetProperty("IsNull", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            return properties;
        }

        private void XenRefPciSerializeHandler(Utf8JsonWriter writer, XenRef<global::Miletra.XenApi.Model.Pci> value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            writer.WriteString(global::Miletra.XenApi.Json.XenJsonContext.PropName_opaque_ref, value.OpaqueRef);
            writer.WriteBoolean(global::Miletra.XenApi.Json.XenJsonContext.PropName_is_null, value.IsNull);
            writer.WriteEndObject();
        }

        private static JsonParameterInfoValues[] XenRefPciCtorParamInit()
        {
            return new JsonParameterInfoValues[]
            {
                new()
                {
                    Name = "opaqueRef",
                    ParameterType = typeof(string),
                    Position = 0,
                    HasDefaultValue = false,
                    DefaultValue = null,
                    IsNullable = false,
                }
            };
        }
        /// <summary>
        /// Metadata for type <see cref="XenRef{T}"/> of <see cref="global::Miletra.XenApi.Model.Pif"/>.
        /// </summary>
        public JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.Pif>> XenRefPif => (_XenRefPif ??= (JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.Pif>>)Options.GetTypeInfo(typeof(XenRef<global::Miletra.XenApi.Model.Pif>)));

        private JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.Pif>> Create_XenRefPif(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<XenRef<global::Miletra.XenApi.Model.Pif>>(options, out JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.Pif>> jsonTypeInfo))
            {
                JsonObjectInfoValues<XenRef<global::Miletra.XenApi.Model.Pif>> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new XenRef<global::Miletra.XenApi.Model.Pif>((string)args[0]),
                    PropertyMetadataInitializer = _ => XenRefPifPropInit(options),
                    ConstructorParameterMetadataInitializer = XenRefPifCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.Pif>).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, new global::System.Type[]{typeof(string)}, null),
                    SerializeHandler = XenRefPifSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<XenRef<global::Miletra.XenApi.Model.Pif>>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] XenRefPifPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.Pif>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.Pif>)obj).OpaqueRef,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OpaqueRef",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.Pif>).GetProperty("OpaqueRef", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            properties[0].IsGetNullable = false;

            var info1 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenRef<global::Miletra.XenApi.Model.Pif>),
                Converter = null,
                Getter = static obj => ((XenRef<global::Miletra.XenApi.Model.Pif>)obj).IsNull,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsNull",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenRef<global::Miletra.XenApi.Model.Pif>).GetProperty("IsNull", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            return properties;
        }

        private void XenRefPifSerializeHandler(Utf8JsonWriter writer, XenRef<global::Miletra.XenApi.Model.Pif> value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            writer.WriteString(global::Miletra.XenApi.Json.XenJsonContext.PropName_opaque_ref, value.OpaqueRef);
            writer.WriteBoolean(global::Miletra.XenApi.Json.XenJsonContext.PropName_is_null, value.IsNull);
            writer.WriteEndObject();
        }

        private static JsonParameterInfoValues[] XenRefPifCtorParamInit()
        {
            return new JsonParameterInfoValues[]
            {
                new()
                {
                    Name = "opaqueRef",
                    ParameterType = typeof(string),
                    Position = 0,
                    HasDefaultValue = false,
                    DefaultValue = null,
                    IsNullable = false,
                }
            };
        }
        /// <summary>
        /// Metadata for type <see cref="XenRef{T}"/> of <see cref="global::Miletra.XenApi.Model.PifMetrics"/>.
        /// </summary>
        public JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.PifMetrics>> XenRefPifMetrics => (_XenRefPifMetrics ??= (JsonTypeInfo<XenRef<global::Miletra.XenApi.Model.PifMetrics>>)Options.GetTypeInfo(typeof(XenRef<global::Miletra.XenApi.Model.PifMetrics>)));
    }
}
