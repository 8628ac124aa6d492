namespace Miletra.XenApi.Json;

using System;
using System.Buffers;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

public sealed partial class XenJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    private static JsonPropertyInfo[] HostCrashDumpPropInit(JsonSerializerOptions options)
    {
        var propInitBuffer = new JsonPropertyInfo[4];

        propInitBuffer[0] = JsonMetadataServices.CreatePropertyInfo<string>(
            options,
            new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Miletra.XenApi.Model.HostCrashDump),
                Converter = null,
                Getter = static obj => ((Miletra.XenApi.Model.HostCrashDump)obj).Uuid,
                Setter = static (obj, value) => ((Miletra.XenApi.Model.HostCrashDump)obj).Uuid = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Uuid",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(Miletra.XenApi.Model.HostCrashDump).GetProperty("Uuid", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), Array.Empty<Type>(), null)!
            });

        propInitBuffer[1] = JsonMetadataServices.CreatePropertyInfo<DateTime>(
            options,
            new JsonPropertyInfoValues<DateTime>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Miletra.XenApi.Model.HostCrashDump),
                Converter = null,
                Getter = static obj => ((Miletra.XenApi.Model.HostCrashDump)obj).Timestamp,
                Setter = static (obj, value) => ((Miletra.XenApi.Model.HostCrashDump)obj).Timestamp = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Timestamp",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(Miletra.XenApi.Model.HostCrashDump).GetProperty("Timestamp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(DateTime), Array.Empty<Type>(), null)!
            });

        propInitBuffer[2] = JsonMetadataServices.CreatePropertyInfo<long>(
            options,
            new JsonPropertyInfoValues<long>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Miletra.XenApi.Model.HostCrashDump),
                Converter = null,
                Getter = static obj => ((Miletra.XenApi.Model.HostCrashDump)obj).Size,
                Setter = static (obj, value) => ((Miletra.XenApi.Model.HostCrashDump)obj).Size = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Size",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(Miletra.XenApi.Model.HostCrashDump).GetProperty("Size", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(long), Array.Empty<Type>(), null)!
            });

        propInitBuffer[3] = JsonMetadataServices.CreatePropertyInfo<string>(
            options,
            new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(XenObject),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OpaqueRef",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(XenObject).GetProperty("OpaqueRef", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), Array.Empty<Type>(), null)!
            });

        return propInitBuffer;
    }

    private void HostCrashDumpSerializeHandler(Utf8JsonWriter writer, Miletra.XenApi.Model.HostCrashDump? value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        writer.WriteString(PropName_uuid, value.Uuid);
        writer.WriteString(PropName_timestamp, value.Timestamp);
        writer.WriteNumber(PropName_size, value.Size);

        writer.WriteEndObject();
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
    public JsonTypeInfo<global::Miletra.XenApi.Model.HostDisplay> HostDisplay
    {
        get => _HostDisplay ?? (_HostDisplay = (JsonTypeInfo<global::Miletra.XenApi.Model.HostDisplay>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Model.HostDisplay)));
    }

    private JsonTypeInfo<global::Miletra.XenApi.Model.HostDisplay> Create_HostDisplay(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Model.HostDisplay>(options, out JsonTypeInfo<global::Miletra.XenApi.Model.HostDisplay> jsonTypeInfo))
        {
            JsonConverter customConverter = ExpandConverter(typeof(global::Miletra.XenApi.Model.HostDisplay), new global::Miletra.XenApi.Model.HostDisplayConverter(), options, isRootCustomConverter: true);
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::Miletra.XenApi.Model.HostDisplay>(options, customConverter);
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
    public JsonTypeInfo<global::Miletra.XenApi.Model.HostMetrics> HostMetrics
    {
        get => _HostMetrics ?? (_HostMetrics = (JsonTypeInfo<global::Miletra.XenApi.Model.HostMetrics>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Model.HostMetrics)));
    }

    private JsonTypeInfo<global::Miletra.XenApi.Model.HostMetrics> Create_HostMetrics(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Model.HostMetrics>(options, out JsonTypeInfo<global::Miletra.XenApi.Model.HostMetrics> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::Miletra.XenApi.Model.HostMetrics>
            {
                ObjectCreator = static () => new global::Miletra.XenApi.Model.HostMetrics(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => HostMetricsPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostMetrics).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Array.Empty<Type>(), null),
                SerializeHandler = HostMetricsSerializeHandler
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Miletra.XenApi.Model.HostMetrics>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
