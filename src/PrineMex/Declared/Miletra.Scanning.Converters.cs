// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Converters;

public partial class MacScanningConverter : Newtonsoft.Json.JsonConverter
{
    public MacScanningConverter() { }
    // the Mac agent's scan; how it is written the repo does not tell: ReadJson/WriteJson stay unwritten
    public override bool CanConvert(System.Type objectType) => objectType == typeof(PrineMex.Domain.Mac.MacScanResult);
    public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer) => throw new NotImplementedException();
    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer) => throw new NotImplementedException();
}
