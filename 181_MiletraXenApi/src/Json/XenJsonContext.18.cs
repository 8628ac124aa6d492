/*
 * Supplies System.Text.Json metadata for the model types VdiOperations, VdiType and Vif, and a
 * direct writer for Vdi, inside the XenJsonContext serializer context. Each public JsonTypeInfo
 * property asks Options.GetTypeInfo for its type once and caches the result in a backing field,
 * while the matching Create_ method builds that metadata for a given options instance.
 * VdiSerializeHandler writes a Vdi as one JSON object, passing nested collections and references
 * to sibling handlers and sending enum values through the VdiType and OnBoot type infos.
 */
#nullable enable
#pragma warning disable CS1591

namespace Miletra.XenApi.Json
{
    using System;
    using System.Buffers;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Encodings.Web;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Converters;
    using System.Text.Json.Serialization.Metadata;
    using Miletra.XenApi.Model;
    
    public sealed partial class XenJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Keys are emitted in exactly the order of the statements below. Scalar members use the
        /// typed writer methods, which write key and value together. Composite members first write
        /// the key alone and then hand the value to another handler, so each of those handlers must
        /// write exactly one JSON value.
        /// </summary>
        private void VdiSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Miletra.XenApi.Model.Vdi? value)
        {
            // A null Vdi becomes the JSON literal null rather than an empty object, and no
            // properties are written.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            // Utf8JsonWriter.WriteString writes JSON null for a null string, so empty text members
            // still produce their key.
            writer.WriteString(PropName_uuid, value.Uuid);
            writer.WriteString(PropName_name_label, value.NameLabel);
            writer.WriteString(PropName_name_description, value.NameDescription);
            writer.WritePropertyName(PropName_allowed_operations);
            ListVdiOperationsSerializeHandler(writer, value.AllowedOperations);
            writer.WritePropertyName(PropName_current_operations);
            DictionaryStringVdiOperationsSerializeHandler(writer, value.CurrentOperations);
            writer.WritePropertyName(PropName_SR);
            XenRefSRSerializeHandler(writer, value.SR);
            writer.WritePropertyName(PropName_VBDs);
            ListXenRefVbdSerializeHandler(writer, value.VBDs);
            writer.WritePropertyName(PropName_crash_dumps);
            ListXenRefCrashdumpSerializeHandler(writer, value.CrashDumps);
            // VirtualSize and PhysicalUtilisation go out as JSON numbers, not as quoted strings.
            writer.WriteNumber(PropName_virtual_size, value.VirtualSize);
            writer.WriteNumber(PropName_physical_utilisation, value.PhysicalUtilisation);
            writer.WritePropertyName(PropName_type);
            // The enum is not written inline. It goes through JsonSerializer with the cached
            // VdiType metadata, so the converter chosen in Create_VdiType decides its JSON form.
            global::System.Text.Json.JsonSerializer.Serialize(writer, value.Type, VdiType);
            writer.WriteBoolean(PropName_sharable, value.Sharable);
            writer.WriteBoolean(PropName_read_only, value.ReadOnly);
            writer.WritePropertyName(PropName_other_config);
            DictionaryStringStringSerializeHandler(writer, value.OtherConfig);
            writer.WriteBoolean(PropName_storage_lock, value.StorageLock);
            writer.WriteString(PropName_location, value.Location);
            writer.WriteBoolean(PropName_managed, value.Managed);
            writer.WriteBoolean(PropName_missing, value.Missing);
            writer.WritePropertyName(PropName_parent);
            // Parent and SnapshotOf share the same reference handler as any other Vdi reference,
            // and Snapshots below uses its list form.
            XenRefVdiSerializeHandler(writer, value.Parent);
            writer.WritePropertyName(PropName_xenstore_data);
            DictionaryStringStringSerializeHandler(writer, value.XenstoreData);
            writer.WritePropertyName(PropName_sm_config);
            DictionaryStringStringSerializeHandler(writer, value.SmConfig);
            writer.WriteBoolean(PropName_is_a_snapshot, value.IsASnapshot);
            writer.WritePropertyName(PropName_snapshot_of);
            XenRefVdiSerializeHandler(writer, value.SnapshotOf);
            writer.WritePropertyName(PropName_snapshots);
            ListXenRefVdiSerializeHandler(writer, value.Snapshots);
            // SnapshotTime is written as a plain string, so its format is whatever the model
            // property already holds.
            writer.WriteString(PropName_snapshot_time, value.SnapshotTime);
            writer.WritePropertyName(PropName_tags);
            StringArraySerializeHandler(writer, value.Tags);
            writer.WriteBoolean(PropName_allow_caching, value.AllowCaching);
            writer.WritePropertyName(PropName_on_boot);
            // OnBoot takes the same path as Type, resolving through its own cached type info.
            global::System.Text.Json.JsonSerializer.Serialize(writer, value.OnBoot, OnBoot);
            writer.WritePropertyName(PropName_metadata_of_pool);
            XenRefPoolSerializeHandler(writer, value.MetadataOfPool);
            writer.WriteBoolean(PropName_metadata_latest, value.MetadataLatest);
            writer.WriteEndObject();
        }
        public JsonTypeInfo<VdiOperations> VdiOperations
        {
            // The cast relies on Options returning a JsonTypeInfo<VdiOperations> for this type.
            // After the first read, the backing field spares every later read the lookup.
            get => _VdiOperations ??= (JsonTypeInfo<VdiOperations>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Model.VdiOperations));
        }
        private JsonTypeInfo<VdiOperations> Create_VdiOperations(JsonSerializerOptions options)
        {
            // A converter for VdiOperations supplied through the options at run time takes
            // precedence. The model's VdiOperationsConverter is used only when no such converter
            // exists.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Model.VdiOperations>(options, out JsonTypeInfo<global::Miletra.XenApi.Model.VdiOperations> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.JsonConverter converter = ExpandConverter(typeof(global::Miletra.XenApi.Model.VdiOperations), new global::Miletra.XenApi.Model.VdiOperationsConverter(), options, true);
                // CreateValueInfo builds metadata that serializes the whole value through the
                // converter, with no per-property list.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::Miletra.XenApi.Model.VdiOperations>(options, converter);
            }
            // OriginatingResolver is set on both paths, so the metadata records this context as
            // its source even when a runtime converter supplied it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        public JsonTypeInfo<VdiType> VdiType
        {
            get => _VdiType ??= (JsonTypeInfo<VdiType>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Model.VdiType));
        }
        private JsonTypeInfo<VdiType> Create_VdiType(JsonSerializerOptions options)
        {
            // VdiType follows the same precedence as VdiOperations: a runtime converter from the
            // options first, otherwise the model's VdiTypeConverter.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Model.VdiType>(options, out JsonTypeInfo<global::Miletra.XenApi.Model.VdiType> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.JsonConverter converter = ExpandConverter(typeof(global::Miletra.XenApi.Model.VdiType), new global::Miletra.XenApi.Model.VdiTypeConverter(), options, true);
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::Miletra.XenApi.Model.VdiType>(options, converter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        public JsonTypeInfo<Vif> Vif
        {
            get => _Vif ??= (JsonTypeInfo<Vif>)Options.GetTypeInfo(typeof(global::Miletra.XenApi.Model.Vif));
        }
        private JsonTypeInfo<Vif> Create_Vif(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Model.Vif>(options, out JsonTypeInfo<global::Miletra.XenApi.Model.Vif> jsonTypeInfo))
            {
                // Vif is built through its parameterless constructor, and no constructor-parameter
                // metadata is given. Property metadata comes from VifPropInit, run only when the
                // metadata needs its properties. The constructor lookup includes non-public
                // constructors, so attributes can be read from them. VifSerializeHandler supplies
                // the direct write path for Vif values.
                JsonObjectInfoValues<global::Miletra.XenApi.Model.Vif> objectInfo = new ()
                {
                    ObjectCreator = () => new global::Miletra.XenApi.Model.Vif(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => VifPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = () => typeof(global::Miletra.XenApi.Model.Vif).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Type.EmptyTypes, modifiers: null),
                    SerializeHandler = VifSerializeHandler
                };
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Miletra.XenApi.Model.Vif>(options, objectInfo);
                // A null NumberHandling leaves number handling for Vif to the options in use.
                jsonTypeInfo.NumberHandling = null;
            }
            // This line sits outside the if, so it also marks metadata that came from a runtime
            // custom converter.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
#pragma warning restore CS1591
