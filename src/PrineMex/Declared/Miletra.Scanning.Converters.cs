// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Converters;

public partial class MacScanningConverter : Newtonsoft.Json.JsonConverter
{
    public MacScanningConverter() { }
    public override bool CanConvert(System.Type objectType) => throw new NotImplementedException();
    public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer) => throw new NotImplementedException();
    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer) => throw new NotImplementedException();
}
