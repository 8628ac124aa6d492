using System.Reflection;
using PrineMex;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The dispatch job's SSH scan of a Linux computer (IpScanner.ScanSshPort → DeviceScanHelpers.ProbeSshByFingerprintAndLookupCredentials,
/// then ProcessAsset's save) against sshd on 127.0.0.1:22 with the test user of .ci/services/70-sensor.sh. Without a licence
/// ScanIpAddress ends at its asset-creation check before any probe, so these tests begin behind it: they call ScanSshPort and
/// ProcessAsset as ScanIpAddress does after its probes, for an asset an earlier scan stored, on the service's own DI wiring.
/// </summary>
[Collection("PrineMex in-process")]
public class LinuxSshScanTests
{
    private const string Db = "miletra_test_inprocess";

    /// <summary>The computer at 127.0.0.1 with one SSH credential (a tsysCredentials row of the SSH type, 3) of this password.</summary>
    private static ScanningAsset ScanSsh(int credId, string password)
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        Sql(Db, $"DELETE FROM tsysCredentials WHERE CredID = {credId}; INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES ({credId}, 'ssh{credId}', 3, 'sensortest', '{password}')");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.IpAddress = "127.0.0.1";
        asset.AssetUnique = "linux-asset";
        asset.AssetType = AssetTypes.Linux;
        asset.ScannedBy = ScannedBy.IpScan;
        asset.PortScanner = new PrineMex.Utilities.IpScanning.PortScanner(asset.IpAddress, 2);
        var row = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset($"SELECT * FROM tsysCredentials WHERE CredID = {credId}").Rows[0];
        asset.Credentials.Add([new Credential(row)]);
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        typeof(IpScanner).GetMethod("ScanSshPort", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [asset, connection, 22]);
        return asset;
    }

    [Fact]
    public void A_wrong_password_logs_in_nowhere_and_records_the_credential_tried()
    {
        var asset = ScanSsh(72, "wrong");

        Assert.False(asset.SSH);
        Assert.StartsWith("SSH-2.0-OpenSSH", asset.SSHServer);
        Assert.Null(asset.LinuxScanResult);
        var error = Assert.Single(asset.AssetErrors);
        Assert.Equal((AssetErrorType.AuthFail, "Could not login via SSH with credentials ssh72 - sensortest"), (error.Errortype, error.ErrorText));
    }

    [Fact]
    public void A_scan_of_127_0_0_1_logs_in()
    {
        var asset = ScanSsh(71, "sensortest");

        Assert.True(asset.SSH);
        Assert.Empty(asset.AssetErrors);
        Assert.Equal(Environment.MachineName, asset.Hostname);
    }
}
