// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Sql;

public partial class SqlDistributedLock
{
    public SqlDistributedLock(string connectionString, string arg1, object waitForLock) { }
    public bool Acquire(int arg0) => throw new NotImplementedException();
    public void Dispose() => throw new NotImplementedException();
    public void Release() => throw new NotImplementedException();
}

public partial class SqlServerCluster
{
    public dynamic ClusterNodes { get; set; }
}

public partial class SqlServerClusterNode
{
}

public partial class SqlServerService
{
}

public enum SqlServerEngines { Unknown, Windows, Linux, AzureSql }

public static partial class SqlUtils
{
    public static string GetSqlServerVersion(string sqlServerVersionFull) => throw new NotImplementedException();
}
