// Stand-in for SQL Server's command and data adapter (SqlCommand, SqlDataAdapter): the product adds SQL Server
// parameters (SqlParameter with SqlDbType) to the commands its data helper hands out, which MySqlConnector's own
// command rejects. This command runs on MariaDB through a MySqlCommand and takes any DbParameter: right before it
// executes, each one is copied into a MySqlParameter (name, value, direction, size, and the DbType its SqlDbType means).
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Miletra.SqlServer
{
    public sealed class SqlServerCommand : DbCommand, System.ICloneable
    {
        private readonly MySqlCommand _inner = new MySqlCommand();
        private readonly SqlServerParameterCollection _parameters = new SqlServerParameterCollection();

        public SqlServerCommand() { }
        public SqlServerCommand(string commandText, DbConnection connection) { CommandText = commandText; Connection = connection; }

        public override string CommandText { get => _inner.CommandText; set => _inner.CommandText = value; }
        public override int CommandTimeout { get => _inner.CommandTimeout; set => _inner.CommandTimeout = value; }
        public override CommandType CommandType { get => _inner.CommandType; set => _inner.CommandType = value; }
        public override UpdateRowSource UpdatedRowSource { get => _inner.UpdatedRowSource; set => _inner.UpdatedRowSource = value; }
        public override bool DesignTimeVisible { get => _inner.DesignTimeVisible; set => _inner.DesignTimeVisible = value; }
        protected override DbConnection DbConnection { get => _inner.Connection; set => _inner.Connection = (MySqlConnection)value; }
        protected override DbTransaction DbTransaction { get => _inner.Transaction; set => _inner.Transaction = (MySqlTransaction)value; }
        protected override DbParameterCollection DbParameterCollection => _parameters;

        // SqlCommand is ICloneable: a data adapter's clone (SchemaCache's cached adapters) copies its commands through it
        public object Clone()
        {
            var copy = new SqlServerCommand(CommandText, Connection) { CommandTimeout = CommandTimeout, CommandType = CommandType, Transaction = Transaction };
            foreach (DbParameter p in _parameters) copy.Parameters.Add(p is System.ICloneable c ? c.Clone() : p);
            return copy;
        }

        public override void Cancel() => _inner.Cancel();
        public override void Prepare() => _inner.Prepare();
        protected override DbParameter CreateDbParameter() => new MySqlParameter();
        public override int ExecuteNonQuery() => Bound().ExecuteNonQuery();
        // T-SQL's COUNT gives an int (COUNT_BIG a bigint), MariaDB's a BIGINT: a scalar SELECT COUNT(...) comes back as an int
        public override object ExecuteScalar() { var r = Bound().ExecuteScalar(); return r is long n && CountSelect.IsMatch(CommandText) ? (int)n : r; }
        private static readonly System.Text.RegularExpressions.Regex CountSelect = new System.Text.RegularExpressions.Regex(@"^\s*SELECT\s+COUNT\s*\(", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Bound().ExecuteReader(behavior);

        protected override void Dispose(bool disposing)
        {
            if (disposing) _inner.Dispose();
            base.Dispose(disposing);
        }

        // A SQL Server procedure parameter with a default may be left out by the caller; MariaDB procedures have no defaults, so
        // each parameter of the procedure the command does not name is passed as NULL.
        private void AddLeftOutParameters()
        {
            using (var names = new MySqlCommand("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() " +
                                                "AND SPECIFIC_NAME = @name AND PARAMETER_NAME IS NOT NULL", _inner.Connection, _inner.Transaction))
            {
                names.Parameters.AddWithValue("@name", CommandText);
                var all = new List<string>();
                using (var reader = names.ExecuteReader()) while (reader.Read()) all.Add(reader.GetString(0));
                foreach (var name in all)
                    if (_inner.Parameters.IndexOf(name) < 0 && _inner.Parameters.IndexOf("@" + name) < 0) _inner.Parameters.AddWithValue("@" + name, System.DBNull.Value);
            }
        }

        private MySqlCommand Bound()
        {
            _inner.Parameters.Clear();
            foreach (DbParameter p in _parameters)
            {
                if (p is MySqlParameter mine) { _inner.Parameters.Add(mine); continue; }
                var copy = new MySqlParameter { ParameterName = p.ParameterName, Value = p.Value, Direction = p.Direction, Size = p.Size };
                if (p.DbType != DbType.Object) copy.DbType = p.DbType; // (SqlParameter's DbType is the one its SqlDbType means; Variant lets the value decide)
                _inner.Parameters.Add(copy);
            }
            if (CommandType == CommandType.StoredProcedure) AddLeftOutParameters();
            return _inner;
        }
    }

    /// <summary>The parameters of a <see cref="SqlServerCommand"/>: any provider's DbParameter, kept as given.</summary>
    public sealed class SqlServerParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> _items = new List<DbParameter>();

        public override int Count => _items.Count;
        public override object SyncRoot => ((ICollection)_items).SyncRoot;
        public override int Add(object value) { _items.Add((DbParameter)value); return _items.Count - 1; }
        public override void AddRange(System.Array values) { foreach (var v in values) Add(v); }
        public override void Clear() => _items.Clear();
        public override bool Contains(object value) => _items.Contains((DbParameter)value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(System.Array array, int index) => ((ICollection)_items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => _items.GetEnumerator();
        public override int IndexOf(object value) => _items.IndexOf((DbParameter)value);
        public override int IndexOf(string parameterName) => _items.FindIndex(p => Same(p.ParameterName, parameterName));
        public override void Insert(int index, object value) => _items.Insert(index, (DbParameter)value);
        public override void Remove(object value) => _items.Remove((DbParameter)value);
        public override void RemoveAt(int index) => _items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => _items.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => _items[index];
        protected override DbParameter GetParameter(string parameterName) => _items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => _items[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => _items[IndexOf(parameterName)] = value;

        // "@id", "?id" and "id" name one parameter, as in MySqlConnector
        private static bool Same(string a, string b) => string.Equals(a?.TrimStart('@', '?'), b?.TrimStart('@', '?'), System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>A data adapter over <see cref="SqlServerCommand"/>s (Fill, FillSchema, Update one row at a time).</summary>
    public sealed class SqlServerDataAdapter : DbDataAdapter
    {
        public SqlServerDataAdapter() { }
        public SqlServerDataAdapter(DbCommand selectCommand) { SelectCommand = selectCommand; }
    }
}
