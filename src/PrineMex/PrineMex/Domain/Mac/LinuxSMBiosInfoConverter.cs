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

    // written as Newtonsoft writes it by default (by property or key names): only EchoManager's reading settings hold this converter
    public override bool CanWrite => false;
    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer) => throw new NotSupportedException();
}
