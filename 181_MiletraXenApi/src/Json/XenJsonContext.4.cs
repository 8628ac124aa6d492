/*
 * Supplies System.Text.Json source-generated metadata for two model types, HostCrashDump and
 * HostCpu, as part of the XenJsonContext resolver. The HostCrashDump property caches its type info
 * after resolving it through Options, and Create_HostCrashDump builds that info unless the options
 * supply a runtime converter. HostCpuPropInit describes every HostCpu property for the
 * metadata-driven path, including an inherited OpaqueRef that is always ignored.
 * HostCpuSerializeHandler is a fast path that writes the same ten visible properties straight to a
 * Utf8JsonWriter. The property order and count in HostCpuPropInit and in the handler must stay in
 * step when the model changes.
 */
#nullable enable

using System;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Miletra.XenApi.Json;

public sealed partial class XenJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
    public JsonTypeInfo<global::Miletra.XenApi.Model.HostCrashDump> HostCrashDump
    {
        // On the first read this asks Options.GetTypeInfo, which resolves back through this
        // context, and stores the result in _HostCrashDump so later reads reuse it. There is no
        // lock, so two threads reading for the first time may each call GetTypeInfo, and the last
        // assignment is kept.
        get => _HostCrashDump ?? (_HostCrashDump = (JsonTypeInfo<global::Miletra.XenApi.Model.HostCrashDump>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Model.HostCrashDump)));
    }

    /// <summary>
    /// Builds the type info for HostCrashDump against the given options, either from a converter
    /// registered on the options at runtime or from the generated object metadata below.
    /// </summary>
    private JsonTypeInfo<global::Miletra.XenApi.Model.HostCrashDump> Create_HostCrashDump(JsonSerializerOptions options)
    {
        // If the options carry a custom converter for HostCrashDump, that converter's type info is
        // returned as is and none of the generated creator, property or handler metadata is used.
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Model.HostCrashDump>(options, out JsonTypeInfo<global::Miletra.XenApi.Model.HostCrashDump> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::Miletra.XenApi.Model.HostCrashDump>
            {
                // Deserialization creates instances only through the parameterless constructor,
                // and no parameterized constructor or constructor parameter metadata is given.
                ObjectCreator = static () => new global::Miletra.XenApi.Model.HostCrashDump(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => HostCrashDumpPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCrashDump).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                SerializeHandler = HostCrashDumpSerializeHandler
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Miletra.XenApi.Model.HostCrashDump>(options, objectInfo);
            // A null NumberHandling means this type adds no override and follows whatever number
            // handling the options define.
            jsonTypeInfo.NumberHandling = null;
        }

        // Both branches tag the result with this context as its originating resolver, including
        // the runtime-converter case.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Returns one metadata entry per HostCpu member, with indexes 0 to 9 for the type's own
    /// properties and index 10 for OpaqueRef. The array order is the property order the
    /// metadata-driven serializer uses, and it matches the write order in HostCpuSerializeHandler.
    /// </summary>
    private static JsonPropertyInfo[] HostCpuPropInit(JsonSerializerOptions options)
    {
        // The length 11 must equal the number of entries assigned below. Adding or removing a
        // property without changing it either leaves a null slot or throws
        // IndexOutOfRangeException.
        var properties = new JsonPropertyInfo[11];

        // Each entry pairs a static getter and setter with the property name. Because
        // JsonPropertyName is null, the JSON name comes from PropertyName under the options'
        // naming policy.
        var info0 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Uuid,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Uuid = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Uuid",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Uuid", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Type.EmptyTypes, null),
        };
        // Uuid is read and written as a JSON string, and with no converter given the default
        // string converter from the options is used.
        properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

        // Number is a long, and since NumberHandling is null, whether quoted numbers are accepted
        // depends only on the options.
        var info1 = new JsonPropertyInfoValues<long>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Number,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Number = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Number",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Number", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(long), global::System.Type.EmptyTypes, null),
        };
        // Stored at index 1, directly after Uuid, which keeps the same order as the fast-path
        // writer.
        properties[1] = JsonMetadataServices.CreatePropertyInfo<long>(options, info1);

        var info2 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Vendor,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Vendor = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Vendor",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Vendor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Type.EmptyTypes, null),
        };
        // Vendor occupies index 2 as a plain string property.
        properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);

        // Speed is another long, so it follows the same options-driven number rules as Number.
        var info3 = new JsonPropertyInfoValues<long>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Speed,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Speed = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Speed",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Speed", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(long), global::System.Type.EmptyTypes, null),
        };
        // Speed is stored at index 3.
        properties[3] = JsonMetadataServices.CreatePropertyInfo<long>(options, info3);

        var info4 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Modelname,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Modelname = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Modelname",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Modelname", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Type.EmptyTypes, null),
        };
        // Modelname keeps that exact spelling as its PropertyName, so its JSON name comes from
        // "Modelname" rather than any other spelling.
        properties[4] = JsonMetadataServices.CreatePropertyInfo<string>(options, info4);

        var info5 = new JsonPropertyInfoValues<long>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Family,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Family = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Family",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Family", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(long), global::System.Type.EmptyTypes, null),
        };
        // Family is stored at index 5 as a long.
        properties[5] = JsonMetadataServices.CreatePropertyInfo<long>(options, info5);

        var info6 = new JsonPropertyInfoValues<long>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Model,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Model = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Model",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Model", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(long), global::System.Type.EmptyTypes, null),
        };
        // Model is stored at index 6, also as a long.
        properties[6] = JsonMetadataServices.CreatePropertyInfo<long>(options, info6);

        // Stepping is a string even though the neighbouring Family and Model are longs, so a
        // numeric JSON token for it uses the string converter's rules.
        var info7 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Stepping,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Stepping = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Stepping",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Stepping", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Type.EmptyTypes, null),
        };
        // Stepping is stored at index 7.
        properties[7] = JsonMetadataServices.CreatePropertyInfo<string>(options, info7);

        var info8 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Flags,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Flags = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Flags",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Flags", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Type.EmptyTypes, null),
        };
        // Flags is stored at index 8 as a string.
        properties[8] = JsonMetadataServices.CreatePropertyInfo<string>(options, info8);

        var info9 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Miletra.XenApi.Model.HostCpu),
            Converter = null,
            Getter = static obj => ((global::Miletra.XenApi.Model.HostCpu)obj).Features,
            Setter = static (obj, value) => ((global::Miletra.XenApi.Model.HostCpu)obj).Features = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Features",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.HostCpu).GetProperty("Features", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Type.EmptyTypes, null),
        };
        // Features is stored at index 9, the last of the properties HostCpu declares itself.
        properties[9] = JsonMetadataServices.CreatePropertyInfo<string>(options, info9);

        // OpaqueRef is declared on XenObject, and JsonIgnoreCondition.Always keeps it out of both
        // reading and writing. That is why it has no getter or setter, and why the fast-path
        // writer skips it.
        var info10 = new JsonPropertyInfoValues<string>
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
            AttributeProviderFactory = static () => typeof(XenObject).GetProperty("OpaqueRef", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Type.EmptyTypes, null),
        };
        // Even an ignored property needs an entry so the serializer knows the member exists and is
        // excluded.
        properties[10] = JsonMetadataServices.CreatePropertyInfo<string>(options, info10);

        return properties;
    }

    /// <summary>
    /// Writes a HostCpu as one JSON object with ten properties in a fixed order, using the names
    /// held in the PropName_ fields. It does not consult the options per property, so naming policy
    /// or ignore settings given at runtime are not applied here.
    /// </summary>
    private void HostCpuSerializeHandler(Utf8JsonWriter writer, global::Miletra.XenApi.Model.HostCpu? value)
    {
        // A null HostCpu becomes a JSON null token, and the method returns before any object is
        // opened.
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        // The start and end calls must stay paired, because an early return between them would
        // leave the writer inside an open object.
        writer.WriteStartObject();

        // A null Uuid string is written as a JSON null value under the property name, not skipped.
        writer.WriteString(PropName_uuid, value.Uuid);
        // Long values are written as bare JSON numbers, so any number handling set on the options
        // has no effect on this path.
        writer.WriteNumber(PropName_number, value.Number);
        writer.WriteString(PropName_vendor, value.Vendor);
        writer.WriteNumber(PropName_speed, value.Speed);
        writer.WriteString(PropName_modelname, value.Modelname);
        writer.WriteNumber(PropName_family, value.Family);
        writer.WriteNumber(PropName_model, value.Model);
        writer.WriteString(PropName_stepping, value.Stepping);
        writer.WriteString(PropName_flags, value.Flags);
        // OpaqueRef is left out after Features, matching its Always ignore condition in the
        // metadata.
        writer.WriteString(PropName_features, value.Features);

        writer.WriteEndObject();
    }
}
