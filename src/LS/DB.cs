// The console's data helper. Runs the product's SQL Server SQL on the database of the connection string
// "MiletraSqlServer" (web.config) through Miletra.SqlServer, which stands in for SQL Server on MariaDB. Counts
// come back as Int64 there and as Int32 from SQL Server: computed integer values that fit are narrowed to Int32,
// as callers cast them to int.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using Miletra.SqlServer;

namespace LS
{
    public static class DB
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
                    var name = reader.GetName(i);
                    table.Columns.Add(table.Columns.Contains(name) ? name + i : name, type);
                }
                var values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    for (int i = 0; i < values.Length; i++)
                        if (table.Columns[i].DataType == typeof(int) && values[i] is long l) values[i] = Narrow(l);
                    table.Rows.Add(values);
                }
                return table;
            }
        }

        public static object ExecuteScalar(string sql, params IDbDataParameter[] parameters)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, parameters))
            {
                var value = cmd.ExecuteScalar();
                return value is long l && l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : value;
            }
        }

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

        private static object Narrow(long l) => l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : throw new OverflowException("Value " + l + " does not fit the Int32 column.");
    }
}
