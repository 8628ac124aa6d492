/*
 * Supplies System.Text.Json metadata and a direct writer for two model types. PifMetrics objects
 * are written property by property in a fixed order, with the string dictionary handed to a shared
 * dictionary writer. Pool metadata is looked up through the options on first request and then
 * cached. Create_Pool builds its own object metadata only when no runtime custom converter
 * supplies type info, and on both paths it marks this context as the originating resolver.
 */
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Miletra.XenApi.Model;

namespace Miletra.XenApi.Json;

public sealed partial class XenJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    private void PifMetricsSerializeHandler(System.Text.Json.Utf8JsonWriter writer, global::Miletra.XenApi.Model.PifMetrics? value)
    {
        // A null instance is written as the JSON literal null, and no property names are emitted
        // for it.
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        writer.WriteString(PropName_uuid, value.Uuid);
        writer.WriteNumber(PropName_io_read_kbs, value.IoReadKbs);
        writer.WriteNumber(PropName_io_write_kbs, value.IoWriteKbs);
        writer.WriteBoolean(PropName_carrier, value.Carrier);
        writer.WriteString(PropName_vendor_id, value.VendorId);
        writer.WriteString(PropName_vendor_name, value.VendorName);
        writer.WriteString(PropName_device_id, value.DeviceId);
        writer.WriteString(PropName_device_name, value.DeviceName);
        writer.WriteNumber(PropName_speed, value.Speed);
        writer.WriteBoolean(PropName_duplex, value.Duplex);
        writer.WriteString(PropName_pci_bus_path, value.PciBusPath);
        writer.WriteString(PropName_last_updated, value.LastUpdated);

        // Only the property name is written here; the dictionary handler must then write the value
        // (an object or null) at that position so the enclosing object stays well formed.
        writer.WritePropertyName(PropName_other_config);
        DictionaryStringStringSerializeHandler(writer, value.OtherConfig);

        writer.WriteEndObject();
    }

    /// <summary>
    /// The ??= stores the first lookup in _Pool, so later reads skip the options lookup.
    /// </summary>
    public JsonTypeInfo<global::Miletra.XenApi.Model.Pool> Pool => _Pool ??= (JsonTypeInfo<global::Miletra.XenApi.Model.Pool>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Model.Pool));

    private JsonTypeInfo<global::Miletra.XenApi.Model.Pool> Create_Pool(System.Text.Json.JsonSerializerOptions options)
    {
        // A runtime custom converter for Pool takes precedence. Only without one is metadata built
        // from the parameterless constructor, PoolPropInit and PoolSerializeHandler.
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Model.Pool>(options, out JsonTypeInfo<global::Miletra.XenApi.Model.Pool> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::Miletra.XenApi.Model.Pool>
            {
                ObjectCreator = () => new global::Miletra.XenApi.Model.Pool(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => PoolPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = () => typeof(global::Miletra.XenApi.Model.Pool).GetConstructor(
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                    null,
                    System.Array.Empty<System.Type>(),
                    null),
                SerializeHandler = PoolSerializeHandler,
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            // Null leaves number handling unset for this type.
            jsonTypeInfo.NumberHandling = null;
        }

        // Set on both paths, so the returned info records this context as its resolver.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
