namespace PrineMex.Domain.Mac;

// an SMBIOS item of the older Linux agents: an object of its fields by column name, each with its value and the length it is cut to
public partial class SMBiosItemConverter : Newtonsoft.Json.JsonConverter
{
    public SMBiosItemConverter() { }
    public override bool CanConvert(System.Type objectType) => objectType == typeof(PrineMex.Linux.SMBiosItem);

    public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
    {
        if (reader.TokenType == Newtonsoft.Json.JsonToken.Null) return null;
        var item = existingValue as PrineMex.Linux.SMBiosItem ?? new PrineMex.Linux.SMBiosItem();
        serializer.Populate(reader, item);
        return item;
    }

    // written as Newtonsoft writes it by default (by property or key names): only EchoManager's reading settings hold this converter
    public override bool CanWrite => false;
    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer) => throw new NotSupportedException();
}
