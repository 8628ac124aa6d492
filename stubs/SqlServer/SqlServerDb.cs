// Stand-in for SQL Server: opens the product's database on MariaDB through MySqlConnector. A SQL Server style
// connection string (Data Source, Initial Catalog, User ID, Password, ...) is accepted: the keywords MariaDB has
// no use for (Integrated Security, TrustServerCertificate, MultipleActiveResultSets, ...) are dropped.
using System;
using System.Data.Common;
using MySqlConnector;

namespace Miletra.SqlServer
{
    public static class SqlServerDb
    {
        private static readonly string[] Dropped =
        {
            "Integrated Security", "Trusted_Connection", "TrustServerCertificate", "MultipleActiveResultSets", "Encrypt",
            "Application Name", "App", "Workstation ID", "WSID", "Persist Security Info", "Packet Size", "Asynchronous Processing",
            "Connect Retry Count", "Connect Retry Interval", "Failover Partner", "AttachDbFilename", "User Instance", "Application Intent",
            "MultiSubnetFailover", "Current Language", "Network Library", "Context Connection", "Column Encryption Setting"
        };

        public static DbProviderFactory Factory => MySqlConnectorFactory.Instance;

        /// <summary>The connection string in MySqlConnector's terms; "(local)"/"." servers and instance names mean this machine.</summary>
        public static string ToMariaDb(string connectionString)
        {
            var src = new DbConnectionStringBuilder { ConnectionString = connectionString ?? "" };
            var dst = new MySqlConnectionStringBuilder();
            foreach (string key in src.Keys)
            {
                if (Array.Exists(Dropped, d => string.Equals(d, key, StringComparison.OrdinalIgnoreCase))) continue;
                var value = Convert.ToString(src[key]);
                if (IsServerKey(key))
                {
                    value = value.Replace("tcp:", "");
                    var slash = value.IndexOf('\\');
                    if (slash >= 0) value = value.Substring(0, slash);
                    var comma = value.IndexOf(',');
                    if (comma >= 0) { dst.Port = uint.Parse(value.Substring(comma + 1)); value = value.Substring(0, comma); }
                    if (value == "." || value.Equals("(local)", StringComparison.OrdinalIgnoreCase) || value.Equals("(localdb)", StringComparison.OrdinalIgnoreCase))
                        value = "127.0.0.1";
                }
                dst[key] = value;
            }
            // EF Core (Pomelo) opens its contexts on these connections and requires both spelled out; rows matched,
            // not changed, is also what SQL Server counts
            dst.AllowUserVariables = true;
            dst.UseAffectedRows = false;
            return dst.ConnectionString;
        }

        public static DbConnection CreateConnection(string connectionString) => new MySqlConnection(ToMariaDb(connectionString));

        private static bool IsServerKey(string key) =>
            key.Equals("Data Source", StringComparison.OrdinalIgnoreCase) || key.Equals("Server", StringComparison.OrdinalIgnoreCase) ||
            key.Equals("Address", StringComparison.OrdinalIgnoreCase) || key.Equals("Addr", StringComparison.OrdinalIgnoreCase) ||
            key.Equals("Network Address", StringComparison.OrdinalIgnoreCase) || key.Equals("Host", StringComparison.OrdinalIgnoreCase);
    }
}
