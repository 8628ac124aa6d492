// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Sql;

// A named lock held by its own connection; on MariaDB GET_LOCK/RELEASE_LOCK stand in for SQL Server's session app lock.
public partial class SqlDistributedLock : System.IDisposable
{
    private readonly System.Data.IDbConnection _conn;
    private readonly string _name;
    private readonly object _mode;
    private bool _held;
    public SqlDistributedLock(string connectionString, string arg1, object waitForLock) { _conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection(connectionString); _name = arg1; _mode = waitForLock; }
    public bool Acquire(int arg0)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.OpenConn(_conn);
        double seconds = _mode is PrineMex.Domain.AzureAd.DistributedLockMode.WaitForLock ? arg0 / 1000.0 : 0;
        return _held = Utils.FixDbNullInt(db.ExecuteScalar(_conn, "SELECT GET_LOCK(@Name, @Timeout)", db.NewDBParameter("@Name", _name), db.NewDBParameter("@Timeout", seconds))) == 1;
    }
    public void Dispose() { Release(); _conn.Dispose(); }
    public void Release()
    {
        if (!_held) return;
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteScalar(_conn, "SELECT RELEASE_LOCK(@Name)", db.NewDBParameter("@Name", _name));
        _held = false;
    }
}

public partial class SqlServerCluster
{
    public string Name { get; set; }
    public System.Collections.Generic.List<SqlServerClusterNode> ClusterNodes { get; set; } = new();
}

public partial class SqlServerClusterNode
{
    public string Name { get; set; }
}

// a Windows service of a SQL Server instance, start mode and state as the service manager numbers them
public partial class SqlServerService
{
    public string Name { get; set; }
    public int? StartupType { get; set; }
    public int? State { get; set; }
}

public enum SqlServerEngines { Unknown, Windows, Linux, AzureSql }

public static partial class SqlUtils
{
}
