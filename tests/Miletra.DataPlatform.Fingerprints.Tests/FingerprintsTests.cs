using Google.Protobuf;
using Miletra.DataPlatform.Fingerprints;

public class FingerprintsTests
{
    [Fact]
    public void Every_message_of_the_descriptor_has_its_class()
    {
        var types = FingerprintsReflection.Descriptor.MessageTypes;
        Assert.Equal(30, types.Count);
        Assert.All(types, t => Assert.Equal(t.Name, t.ClrType?.Name));
        Assert.Equal(typeof(SipError), FingerprintsReflection.Descriptor.EnumTypes.Single().ClrType);
    }

    [Fact]
    public void A_recognition_query_round_trips()
    {
        var query = new DevRecogQuery
        {
            EndpointInfo = new EndpointInfo { Id = "sensor-1", Company = "lab" },                 // generated at build
            InputDevices = { new DevRecogInputDevice { Ip = "10.0.0.7", Mac = "00:50:56:01:02:03", Hostname = "printer",
                                                       TcpPorts = { 80, 631 }, Snmp = new SnmpInfo { Name = "hp" } } } // the part's own
        };
        var bytes = query.ToByteArray();
        var copy = DevRecogQuery.Parser.ParseFrom(bytes);
        Assert.Equal(query, copy);
        Assert.Equal("hp", copy.InputDevices[0].Snmp.Name);
        Assert.Equal(query, JsonParser.Default.Parse<DevRecogQuery>(JsonFormatter.Default.Format(query)));
    }
}
