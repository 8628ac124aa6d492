using Google.Protobuf;
using Miletra.InstallationData.GRPC;

public class InstallationDataTests
{
    [Fact]
    public void An_installation_data_request_round_trips()
    {
        Assert.All(InstallationDataReflection.Descriptor.MessageTypes, t => Assert.Equal(t.Name, t.ClrType?.Name));
        var request = new SendInstallationDataRequest
        {
            Message = new InstallationDataMessage                                       // generated from installation_data.proto
            {
                IsFullInfo = InstallationDataMessage.Types.InstallationMessageType.Full,
                AssetJournalSizeInMb = 12.5,
                TotalScannedAssets = 340,
                DatabaseInfo = new DatabaseInfo(),
                ScanServersData =
                {
                    new ScanServerData                                                  // the part's own
                    {
                        ScanServerName = "scan-1", ScanServerVersion = "11.2", IsPrimary = true, TotalScannedAssets = 300,
                        ScanServerStatus = (ScanServerStatus)3, ScanServerType = (ScanServerType)1, Errors = { "wmi", "ssh" }
                    }
                }
            }
        };
        var copy = SendInstallationDataRequest.Parser.ParseFrom(request.ToByteArray());
        Assert.Equal(request, copy);
        Assert.Equal((ScanServerStatus)3, copy.Message.ScanServersData[0].ScanServerStatus);
        Assert.Equal(request, JsonParser.Default.Parse<SendInstallationDataRequest>(JsonFormatter.Default.Format(request)));
    }
}
