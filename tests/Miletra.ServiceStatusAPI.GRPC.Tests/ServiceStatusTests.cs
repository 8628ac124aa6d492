#pragma warning disable 612 // InstallationDataMessage and two of its fields are marked obsolete by the protocol
using Google.Protobuf;
using Miletra.ServiceStatusAPI.GRPC;

public class ServiceStatusTests
{
    [Fact]
    public void Queue_records_and_installation_data_round_trip()
    {
        Assert.All(ServicestatusReflection.Descriptor.MessageTypes, t => Assert.Equal(t.Name, t.ClrType?.Name));
        var record = new ScanningQueueRecord { Id = 7, Target = "pc-12", ScanServer = "scan-1", IsPrimary = true,
                                               ScanType = ScanningQueueRecord.Types.ScanType.InIpProcess, IpAddress = "10.0.0.12" };
        Assert.Equal(record, ScanningQueueRecord.Parser.ParseFrom(record.ToByteArray()));

        var data = new InstallationDataMessage
        {
            IsFullInfo = InstallationDataMessage.Types.InstallationMessageType.Partial,
            AssetJournalSizeInMb = 3.25, AssetJournalSizeInRows = 1200, NewAssetsLast30Days = 4,
            DatabaseInfo = new DatabaseInfo(),                                           // generated from servicestatus.proto
            ScanServersData = { new ScanServerData { ScanServerName = "scan-1", IsPrimary = true, Errors = { "timeout" } } }
        };
        var copy = InstallationDataMessage.Parser.ParseFrom(data.ToByteArray());
        Assert.Equal(data, copy);
        Assert.Equal("timeout", copy.ScanServersData[0].Errors.Single());
        Assert.Equal(data, JsonParser.Default.Parse<InstallationDataMessage>(JsonFormatter.Default.Format(data)));
    }
}
