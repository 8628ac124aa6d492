using System.Reflection;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The upgrade's step after script 144 (the SQL Server upgrade stops before it on MariaDB, UpgradeTests): each knowledge base
/// message rewritten through the HTML sanitizer, run as the upgrade runs it, on the service's own wiring and its own database.
/// </summary>
[Collection("PrineMex in-process")]
public class KnowledgebaseUpgradeTests
{
    private const string Db = "miletra_svc10c_kb";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public KnowledgebaseUpgradeTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    [Fact]
    public void After_script_144_the_knowledge_base_messages_keep_their_markup_without_scripts()
    {
        Sql(Db, "INSERT INTO htblknowledgebase (kbid, kbcatid, title, message, added, createdby) VALUES " +
                "(1, 1, 'reset', '<p onclick=\"steal()\">Reset your <b>password</b></p><script>alert(1)</script>', NOW(), 1), " +
                "(2, 1, 'plain', 'Restart the printer.', NOW(), 1)");
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        conn.Open();
        typeof(global::UpgradeManager).GetMethod("ExecuteUpgradeSpecificSql", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [conn, 0, 144]);

        Assert.Equal("<p>Reset your <b>password</b></p>\nRestart the printer.", Sql(Db, "SELECT message FROM htblknowledgebase ORDER BY kbid"));
    }
}
