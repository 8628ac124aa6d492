using System.Reflection;
using System.Xml;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// A Windows agent scan's SQLSERVER section (PushScanningService.GetDataFromXMLNodes reads its SERVER elements, CompareData hands them to
/// SqlServerManager.SaveSqlServers): the instances of the asset in tblSqlServers with their databases, services and cluster nodes. Without
/// a licence the agent queue's Windows scan stops before its XML is read, so these tests begin behind that check, on the service's own
/// wiring, for a computer that is an asset already.
/// </summary>
[Collection("PrineMex in-process")]
public class SqlServerSaveTests
{
    private const string Db = "miletra_sqlsrv_save";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public SqlServerSaveTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private const string Default = "<SERVER><DisplayVersion>SQL Server 2019</DisplayVersion><SkuName>Standard Edition</SkuName><ServiceName>MSSQLSERVER</ServiceName>" +
                                   "<InstanceName>MSSQLSERVER</InstanceName><InstanceId>MSSQL15.MSSQLSERVER</InstanceId><Version>{0}</Version><SpLevel>0</SpLevel>" +
                                   "<IsWow64>0</IsWow64><Authentication>1</Authentication><IsClustered>false</IsClustered>{1}</SERVER>";
    private const string Express = "<SERVER><DisplayVersion>SQL Server 2016</DisplayVersion><SkuName>Express Edition</SkuName><ServiceName>MSSQL$SQLEXPRESS</ServiceName>" +
                                   "<InstanceName>SQLEXPRESS</InstanceName><InstanceId>MSSQL13.SQLEXPRESS</InstanceId><Version>13.0.5026.0</Version><SpLevel>0</SpLevel>" +
                                   "<IsClustered>true</IsClustered><CLUSTER><Name>SQLCLU</Name><CLUSTERNODE><Name>NODE1</Name></CLUSTERNODE><CLUSTERNODE><Name>NODE2</Name></CLUSTERNODE></CLUSTER></SERVER>";

    /// <summary>The agent queue's save of the scan's SQLSERVER section for the asset.</summary>
    private static void Scan(int assetId, string servers)
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = assetId.ToString();
        asset.AssetName = "SQL" + assetId;
        asset.ScanMethod = ScanMethod.LSAGENT;
        asset.TblWaitTime = ServiceStart.ScanConfig.TsysWaitTime.GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);
        var document = new XmlDocument();
        document.LoadXml("<Scan><Details><SQLSERVER>" + servers + "</SQLSERVER></Details></Scan>");
        var push = (PushScanningService)DiContainer.GetInstance<PrineMex.BL.Echo.IPushScanning>();
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        typeof(PushScanningService).GetMethod("GetDataFromXMLNodes", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(push, [asset, document, "tblSqlServers", "SQLSERVER", connection]);
    }

    private static string Instances(int assetId) => Sql(Db, "SELECT SqlServerID, DisplayVersion, SkuName, InstanceName, Version, SpLevel, IsClustered, IFNULL(ClusterName, '-') " +
                                                            $"FROM tblSqlServers WHERE AssetID = {assetId} ORDER BY SqlServerID");

    private static string Children(int assetId) => Sql(Db,
        $"SELECT s.InstanceName, 'db', d.Name, d.DataFilesSizeKb, d.LogFilesSizeKb, d.LogFilesUsedSizeKb FROM tblSqlServerDatabases d JOIN tblSqlServers s ON s.SqlServerID = d.SqlServerID WHERE s.AssetID = {assetId} " +
        $"UNION ALL SELECT s.InstanceName, 'service', v.Name, v.StartupType, v.State, NULL FROM tblSqlServerServices v JOIN tblSqlServers s ON s.SqlServerID = v.SqlServerID WHERE s.AssetID = {assetId} " +
        $"UNION ALL SELECT s.InstanceName, 'node', n.Name, NULL, NULL, NULL FROM tblSqlServerClusterNodes n JOIN tblSqlServers s ON s.SqlServerID = n.SqlServerID WHERE s.AssetID = {assetId} ORDER BY 1, 2, 3");

    [Fact]
    public void A_windows_agent_scans_sql_server_instances_are_saved_with_their_databases_services_and_cluster_nodes()
    {
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID = 801; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName) VALUES (801, 'SQL801', 'SQL801')");
        Scan(801, string.Format(Default, "15.0.4345.5",
            "<DATABASE><Name>master</Name><DataFilesSizeKb>5120</DataFilesSizeKb><LogFilesSizeKb>2048</LogFilesSizeKb><LogFilesUsedSizeKb>800</LogFilesUsedSizeKb></DATABASE>" +
            "<DATABASE><Name>Sales</Name><DataFilesSizeKb>10485760</DataFilesSizeKb></DATABASE>" +
            "<SQLSERVERSERVICE><Name>MSSQLSERVER</Name><StartupType>2</StartupType><State>4</State></SQLSERVERSERVICE>") + Express);
        var ids = Sql(Db, "SELECT SqlServerID FROM tblSqlServers WHERE AssetID = 801 ORDER BY SqlServerID").Split('\n');
        // the 2016 instance reported at level 0 gets its service pack from the build
        Assert.Equal($"{ids[0]}\tSQL Server 2019\tStandard Edition\tMSSQLSERVER\t15.0.4345.5\t0\t0\t-\n{ids[1]}\tSQL Server 2016\tExpress Edition\tSQLEXPRESS\t13.0.5026.0\t2\t1\tSQLCLU",
            Instances(801));
        Assert.Equal("MSSQLSERVER\tdb\tmaster\t5120\t2048\t800\nMSSQLSERVER\tdb\tSales\t10485760\tNULL\tNULL\nMSSQLSERVER\tservice\tMSSQLSERVER\t2\t4\tNULL\n" +
                     "SQLEXPRESS\tnode\tNODE1\tNULL\tNULL\tNULL\nSQLEXPRESS\tnode\tNODE2\tNULL\tNULL\tNULL", Children(801));
        // an instance listed twice in the section is saved once
        Scan(802, Express + Express);
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblSqlServers WHERE AssetID = 802"));
    }

    [Fact]
    public void The_next_scan_updates_a_kept_instance_in_place_and_removes_one_no_longer_found()
    {
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID = 811; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName) VALUES (811, 'SQL811', 'SQL811')");
        Scan(811, string.Format(Default, "15.0.2000.5", "<DATABASE><Name>Sales</Name></DATABASE><DATABASE><Name>Old</Name></DATABASE>") + Express);
        var kept = Sql(Db, "SELECT SqlServerID FROM tblSqlServers WHERE AssetID = 811 AND InstanceName = 'MSSQLSERVER'");
        Scan(811, string.Format(Default, "15.0.4345.5", "<DATABASE><Name>Sales</Name></DATABASE>"));
        Assert.Equal($"{kept}\tSQL Server 2019\tStandard Edition\tMSSQLSERVER\t15.0.4345.5\t0\t0\t-", Instances(811));
        Assert.Equal("MSSQLSERVER\tdb\tSales\tNULL\tNULL\tNULL", Children(811));
        // the gone instance leaves nothing behind
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblSqlServerClusterNodes n LEFT JOIN tblSqlServers s ON s.SqlServerID = n.SqlServerID WHERE s.SqlServerID IS NULL"));
    }
}
