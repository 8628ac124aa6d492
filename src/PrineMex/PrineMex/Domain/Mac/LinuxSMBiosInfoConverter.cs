namespace PrineMex.Domain.Mac;

// the older Linux agents' SMBIOS section: an object of the section's properties by name (its items read by SMBiosItemConverter)
public partial class LinuxSMBiosInfoConverter : Newtonsoft.Json.JsonConverter
{
    public LinuxSMBiosInfoConverter() { }
    public override bool CanConvert(System.Type objectType) => objectType == typeof(LinuxSMBiosInfo);

    public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
    {
        if (reader.TokenType == Newtonsoft.Json.JsonToken.Null) return null;
        var info = existingValue as LinuxSMBiosInfo ?? new LinuxSMBiosInfo();
        serializer.Populate(reader, info);
        return info;
    }

    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
    {
        writer.WriteStartObject();
        foreach (var property in typeof(LinuxSMBiosInfo).GetProperties())
        {
            writer.WritePropertyName(property.Name);
            serializer.Serialize(writer, property.GetValue(value));
        }
        writer.WriteEndObject();
    }
}
