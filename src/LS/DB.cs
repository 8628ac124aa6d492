// The console's data helper. Runs the product's SQL Server SQL on the database of the connection string
// "MiletraSqlServer", else "miletra" (web.config's) through Miletra.SqlServer, which stands in for SQL Server on MariaDB. Counts
// come back as Int64 there and as Int32 from SQL Server: computed integer values that fit are narrowed to Int32,
// as callers cast them to int.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using Miletra.SqlServer;

namespace LS
{
    public static partial class DB
    {
        public static string ConnectionString =>
            (ConfigurationManager.ConnectionStrings["MiletraSqlServer"] ?? ConfigurationManager.ConnectionStrings["miletra"])?.ConnectionString;

        public static IDbDataParameter NewDBParameter(string name, object value)
        {
            var p = SqlServerDb.Factory.CreateParameter();
            p.ParameterName = name;
            p.Value = value ?? DBNull.Value;
            return p;
        }

        public static DataTable ExecuteDataset(string sql, params IDbDataParameter[] parameters)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, parameters))
            using (var reader = cmd.ExecuteReader())
            {
                var table = new DataTable();
                var schema = reader.GetSchemaTable();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    var type = reader.GetFieldType(i);
                    if (type == typeof(long) && IsComputed(schema.Rows[i])) type = typeof(int);
                    if (type == typeof(ulong) && IsBit(schema.Rows[i])) type = typeof(bool);   // SQL Server's bit is a boolean
                    var name = reader.GetName(i);
                    table.Columns.Add(table.Columns.Contains(name) ? name + i : name, type);
                }
                var values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    for (int i = 0; i < values.Length; i++)
                        if (table.Columns[i].DataType == typeof(int) && values[i] is long l) values[i] = Narrow(l);
                        else if (table.Columns[i].DataType == typeof(bool) && values[i] is ulong u) values[i] = u != 0;
                    table.Rows.Add(values);
                }
                return table;
            }
        }

        /// <summary>The first field of the first row of <paramref name="sql"/>, whose values are named @0, @1, ... in order.</summary>
        public static object GetField(string sql, params object[] values) =>
            ExecuteScalar(sql, values.Select((v, i) => NewDBParameter("@" + i, v)).ToArray());

        public static object ExecuteScalar(string sql, params IDbDataParameter[] parameters)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, parameters))
            {
                var value = cmd.ExecuteScalar();
                return value is long l && l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : value;
            }
        }

        /// <summary>The database server's current time.</summary>
        public static DateTime GetDBDate() => Convert.ToDateTime(ExecuteScalar("SELECT GETDATE()"));

        public static int ExecuteNonQuery(string sql, params IDbDataParameter[] parameters)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, parameters))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>The database's SQL Server compatibility level; -1 when the server has none (not SQL Server).</summary>
        public static int GetCompatibilityLevel()
        {
            try
            {
                return Convert.ToInt32(ExecuteScalar("SELECT compatibility_level FROM sys.databases WHERE name = DB_NAME()"));
            }
            catch (DbException)
            {
                return -1;
            }
        }

        public static int ResolvedCompatibilityLevel() => GetCompatibilityLevel();

        /// <summary>The database server the console's connection string names (the licence overview shows it).</summary>
        public static string GetDataSource()
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            foreach (var key in new[] { "Data Source", "Server", "Host" })
                if (builder.TryGetValue(key, out var value)) return value.ToString();
            return "";
        }

        private static DbConnection Open()
        {
            var conn = SqlServerDb.CreateConnection(ConnectionString);
            conn.Open();
            return conn;
        }

        private static DbCommand Command(DbConnection conn, string sql, IDbDataParameter[] parameters)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = TSql.ToMariaDb(sql);
            if (parameters != null)
                foreach (var p in parameters) cmd.Parameters.Add(p);
            return cmd;
        }

        // A value with no base table column behind it (COUNT, SUM, an expression) is computed.
        private static bool IsComputed(DataRow schemaRow) =>
            schemaRow.Table.Columns.Contains("BaseTableName") && string.IsNullOrEmpty(schemaRow["BaseTableName"] as string);

        // a BIT(1) column (MariaDB hands its value over as a number)
        private static bool IsBit(DataRow schemaRow) =>
            schemaRow.Table.Columns.Contains("ColumnSize") && Convert.ToInt32(schemaRow["ColumnSize"]) == 1 &&
            (!schemaRow.Table.Columns.Contains("DataTypeName") || string.Equals(schemaRow["DataTypeName"] as string, "BIT", StringComparison.OrdinalIgnoreCase));

        private static object Narrow(long l) => l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : throw new OverflowException("Value " + l + " does not fit the Int32 column.");
    
        /// <summary>Runs a stored procedure (<paramref name="isProcedure"/>: its parameters passed in order, those left out NULL) or SQL text, returning its rows.</summary>
        public static DataTable ExecuteObject(string sqlOrProcedure, bool isProcedure, params IDbDataParameter[] parameters)
        {
            if (!isProcedure) return ExecuteDataset(sqlOrProcedure, parameters);
            var names = new System.Collections.Generic.List<string>();
            foreach (var p in parameters ?? new IDbDataParameter[0]) names.Add(p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName);
            // a trailing parameter the caller leaves out takes its default, NULL, as SQL Server's defaulted procedure parameters do
            var declared = Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @proc AND ROUTINE_TYPE = 'PROCEDURE'", NewDBParameter("@proc", sqlOrProcedure)));
            while (names.Count < declared) names.Add("NULL");
            return ExecuteDataset("CALL " + sqlOrProcedure + "(" + string.Join(", ", names) + ")", parameters);
        }

        // WR-15
        /// <summary>The rows of stored procedure <paramref name="procedure"/>, which takes no parameters (the licence compliance reports).</summary>
        public static DataTable ExecuteObject(string procedure) => ExecuteObject(procedure, true);

        /// <summary>ExecuteDataset as the pages call it with a second argument (always true: the rows are only read).</summary>
        public static DataTable ExecuteDataset(string sql, bool readOnly, params IDbDataParameter[] parameters) => ExecuteDataset(sql, parameters);

        /// <summary>ExecuteObject's rows kept in the application cache under <paramref name="cacheKey"/> for <paramref name="seconds"/> seconds
        /// (dashboard widgets and lists that may lag behind the database that long).</summary>
        public static DataTable GetDataFromCache(bool isProcedure, int seconds, string cacheKey, string sqlOrProcedure)
        {
            if (System.Web.HttpRuntime.Cache["DB." + cacheKey] is DataTable cached) return cached;
            var rows = ExecuteObject(sqlOrProcedure, isProcedure);
            System.Web.HttpRuntime.Cache.Insert("DB." + cacheKey, rows, null, DateTime.UtcNow.AddSeconds(seconds), System.Web.Caching.Cache.NoSlidingExpiration);
            return rows;
        }

        /// <summary>ExecuteObject returning only the rows from <paramref name="start"/> on, at most <paramref name="length"/> of them (one page of a list).</summary>
        public static DataTable ExecuteObject(string sqlOrProcedure, int start, int length, bool isProcedure, params IDbDataParameter[] parameters)
        {
            var all = ExecuteObject(sqlOrProcedure, isProcedure, parameters);
            var page = all.Clone();
            for (int i = Math.Max(start, 0); i < all.Rows.Count && i < start + length; i++) page.ImportRow(all.Rows[i]);
            return page;
        }
}
}
