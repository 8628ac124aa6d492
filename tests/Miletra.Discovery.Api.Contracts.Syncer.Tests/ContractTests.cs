using Miletra.Discovery.Api.Contracts.Syncer;
using Miletra.Discovery.Api.Contracts.Syncer.Types;
using ProtoBuf;

public class ContractTests
{
    private static T RoundTrip<T>(T message)
    {
        using var stream = new MemoryStream();
        Serializer.Serialize(stream, message);
        stream.Position = 0;
        return Serializer.Deserialize<T>(stream);
    }

    [Fact]
    public void A_batch_and_its_reply_round_trip()
    {
        var request = new SendDataBatchRequest
        {
            Items = [new SendDataRequest
            {
                Header = new Header { InstallationType = "onprem", EntityType = "asset", EntityId = "42", SourceVersion = "1.0" },
                Payload = new Payload { Format = "json", Schema = "asset", Version = "2", OriginalSize = 3, Data = "{ }"u8.ToArray() }
            }]
        };
        var copy = RoundTrip(request).Items.Single();
        Assert.Equal(("asset", "42", "{ }"), (copy.Header.EntityType, copy.Header.EntityId, System.Text.Encoding.UTF8.GetString(copy.Payload.Data)));

        var reply = RoundTrip(new SendDataBatchReply
        {
            Results = [new SendDataBatchItemResult { EntityId = "42" },
                       new SendDataBatchItemResult { EntityId = "43", ResultInfo = new ReplyResult { IsSuccess = false, ErrorMessages = ["schema unknown"] } }]
        });
        Assert.True(reply.Results[0].ResultInfo.IsSuccess);
        Assert.False(reply.Results[1].ResultInfo.IsSuccess); // a failure must not read back as the default, success
        Assert.Equal(["schema unknown"], reply.Results[1].ResultInfo.ErrorMessages);
    }

    [Theory]
    [InlineData("scans/2024/site-1_part.bin", true)]
    [InlineData("Scans/upper", false)]
    [InlineData("a//b", false)]
    [InlineData("../escape", false)]
    [InlineData(" ", false)]
    public void Validates_object_keys(string key, bool valid) => Assert.Equal(valid, S3KeyValidator.IsValid(key));
}
