using Microsoft.Extensions.DependencyInjection;
using PrineMex.Config;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>The packet forwarding switches the service reads from its server row, as the console's asset radar page stores them.</summary>
[Collection("PrineMex in-process")]
public class PacketForwardingSettingsTests
{
    [Fact]
    public void Erspan_is_on_when_the_console_switched_gre_on()
    {
        const string db = "miletra_cs_forwarding";
        Sql("mysql", $"DROP DATABASE IF EXISTS {db}");
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(RepoRoot(), "db", "create.sh"), db])) p.WaitForExit();
        Sql(db, $"INSERT INTO tsysASServers (ServerName, Version, SupportGre) VALUES ('{ThisServer}', '1.0.0.0', 1)");
        var services = new ServiceCollection();
        DiContainer.Initialize(services);
        var cs = $"Data Source=127.0.0.1,3306;Initial Catalog={db};User ID=miletra;Password=miletra";
        var config = new ScanConfiguration(cs, services.BuildServiceProvider()) { ThisServer = ThisServer };
        using (var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection(cs)) config.TsysAsServersCache.Update(conn);
        Assert.True(new PacketForwardingConfig(config).IsErspanEnabled);
    }
}
