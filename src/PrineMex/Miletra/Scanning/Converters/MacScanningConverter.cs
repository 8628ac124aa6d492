using System.Dynamic;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Miletra.Scanning.Converters;

// the Mac agent's scan: an object of MacScanResult's sections by name. A network service's IPv4, IPv6 and Ethernet objects are read
// as MacRepository reads them (dynamic: Addresses, SubnetMasks, Router, MacAddress), their lists and values as plain ones
public partial class MacScanningConverter : Newtonsoft.Json.JsonConverter
{
    public MacScanningConverter() { }
    public override bool CanConvert(System.Type objectType) => objectType == typeof(PrineMex.Domain.Mac.MacScanResult);

    public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
    {
        if (reader.TokenType == Newtonsoft.Json.JsonToken.Null) return null;
        var result = existingValue as PrineMex.Domain.Mac.MacScanResult ?? new PrineMex.Domain.Mac.MacScanResult();
        serializer.Populate(reader, result);
        foreach (var network in result.MacNetworks ?? [])
        {
            network.IPv4 = Plain(network.IPv4);
            network.IPv6 = Plain(network.IPv6);
            network.Ethernet = Plain(network.Ethernet);
        }
        return result;
    }

    private static object Plain(object value) =>
        value is JObject section ? section.ToObject<ExpandoObject>(Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings { Converters = { new ExpandoObjectConverter() } })) : value;

    // written as Newtonsoft writes it by default (by property or key names): only EchoManager's reading settings hold this converter
    public override bool CanWrite => false;
    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer) => throw new NotSupportedException();
}
