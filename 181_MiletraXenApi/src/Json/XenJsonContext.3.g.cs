namespace Miletra.XenApi.Json
{
    public sealed partial class XenJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        #nullable disable annotations // Marked as nullable-oblivious to suppress nullable warning CS8632.
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Model.SR> SR { get; }
        #nullable restore annotations
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Model.SR> Create_SR(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Miletra.XenApi.Model.SR> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Miletra.XenApi.Model.SR>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Miletra.XenApi.Model.SR>
                {
                    ObjectCreator = static () => new global::Miletra.XenApi.Model.SR(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => SRPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Miletra.XenApi.Model.SR).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = static (global::System.Text.Json.Utf8JsonWriter writer, global::Miletra.XenApi.Model.SR? value) => SRSerializeHandler(writer, value),
                };
                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Miletra.XenApi.Model.SR>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }
    }
}
