/*
 * Writes the pending changes of a DataTable back to a SQL Server table through a DbDataAdapter,
 * building the INSERT, UPDATE and DELETE commands from the table schema the first time a table
 * name is seen. The first call for a table reads the source schema, builds the three commands,
 * runs the update and then stores a copy of the command texts and parameters in a process-wide
 * cache keyed by the lowercased table name. Later calls for the same name copy the cached commands
 * onto the adapter, bound to the caller's connection, instead of rebuilding them. Each parameter's
 * SqlDbType comes from a query against the real column and is cached per table and column. Update
 * failures are logged and never rethrown to the caller.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;
using Microsoft.Data.SqlClient;

internal sealed class DataTableUpdater
{
    #region Metodi Hash di Query Di Inserimento/Aggiornamento/Cancellazione

    // cachato x velocizzare
    private static readonly Hashtable _hashDalSQL = new();
    private static readonly object lockDal = new();
    /// <summary>
    /// Serializes FillSchema calls across all threads that share this class, so two schema reads
    /// never overlap on one command or connection.
    /// </summary>
    public static object SchemaLock = new();

    /// <summary>Permette l'update di un datatable utilizzando la stringa di aggiornamento
    /// e riaggancia le querystring</summary>
    /// <seealso cref="SQLCommands" />
    /// <param name="masterAdapter">DB adapter</param>
    /// <param name="nomeTabella">Nome tabella</param>
    /// <param name="objTable">Datatable da aggiornare</param>
    /// <param name="conOle">Connessione</param>
    /// <param name="isDebugModeEdAdmin">Debug</param>
    /// <param name="campiIgnoratiNellaScrittura">Campi dell'asset da non scrivere</param>
    public static void UpdateTable(DbDataAdapter masterAdapter, string nomeTabella, DataTable objTable,
        IDbConnection conOle, bool isDebugModeEdAdmin, IList<string> campiIgnoratiNellaScrittura)
    {
        // The lowercased name is the cache key, so "TblX" and "tblx" share one set of commands.
        nomeTabella = nomeTabella.ToLower();
        bool firstScan = true;

        // se non ho niente da aggiornare esco subito senza errore
        if (!HasChanges(objTable))
        {
            // Tables with no Added, Modified or Deleted rows skip both the cache lookup and any
            // database access.
            return;
        }

        lock (lockDal)
        {
            if (_hashDalSQL.ContainsKey(nomeTabella))
            {
                firstScan = false;

                // A cache hit means the commands were built before, possibly on another
                // connection, so they are copied onto this adapter and bound to conOle rather than
                // reused as is.
                var sqlCommand = (SQLCommands)_hashDalSQL[nomeTabella];
                //Riaggancia alla connessione ole,
                SetCommandsConnection(masterAdapter, conOle, sqlCommand);
            }
        }

        // siamo alla prima scansione x la connessione corrente
        // riconfigura la stringa di alter
        if (firstScan)
        {
            try
            {
                // The schema is filled into a clone, so the caller's table keeps its own columns
                // and keys while the clone picks up the primary key and AutoIncrement flags from
                // the source.
                var objTableClone = objTable.Clone();

                // x evitare l'errore "There is already an open DataReader associated with this Command which must be closed first"  
                lock (SchemaLock)
                {
                    masterAdapter.FillSchema(objTableClone, SchemaType.Source);
                }

                // All three builders must run on the schema-filled clone, because the UPDATE and
                // DELETE builders depend on its PrimaryKey array for their WHERE clauses.
                BuildInsertCommand(objTableClone, masterAdapter, conOle);
                BuildUpdateCommand(objTableClone, masterAdapter, campiIgnoratiNellaScrittura, conOle);
                BuildDeleteCommand(objTableClone, masterAdapter, conOle);

                // On the first pass any failing row stops the update and throws, so a wrong
                // generated command surfaces at once and is never cached.
                masterAdapter.ContinueUpdateOnError = false;
                objTableClone.Dispose();
                objTableClone = null;

                masterAdapter.Update(objTable);

                // Only reached when Update did not throw, so only commands that have worked at
                // least once go into the cache.
                var sqlCommand = GeneraHashRecord(masterAdapter);
                lock (lockDal)
                {
                    try
                    {
                        // Two threads can run the first pass for the same table at once; whichever
                        // arrives second finds the key already present and its copy is dropped
                        // instead of making Add throw on a duplicate key.
                        if (!_hashDalSQL.ContainsKey(nomeTabella))
                        {
                            _hashDalSQL.Add(nomeTabella, sqlCommand);
                        }
                    }
                    catch (Exception exx)
                    {
                        GestisciEccezioneUpdateDataTable(exx,
                            "Update DataTable - first scan - generatedSQL - for table: " + nomeTabella,
                            isDebugModeEdAdmin);
                    }
                }
            }
            catch (Exception ex)
            {
                GestisciEccezioneUpdateDataTable(ex, "Update DataTable - first scan for table: " + nomeTabella,
                    isDebugModeEdAdmin);
            }
            finally
            {
                objTable = null;
            }

            return;
        }

        try
        {
            // On later passes failing rows are marked with a row error and the rest keep going,
            // except when the scan configuration enables debug mode; a null configuration counts
            // as debug off.
            masterAdapter.ContinueUpdateOnError = !(ServiceStart.ScanConfig?.ModeDebug ?? false);
            masterAdapter.Update(objTable);
        }
        catch (Exception ex)
        {
            GestisciEccezioneUpdateDataTable(ex, "Update DataTable - consecutive scan for table: " + nomeTabella,
                isDebugModeEdAdmin);
        }
    }

    /// <summary>Riaggancia il dbcommand alla connessione ole corrente</summary>
    /// <param name="e">DBAdapter</param>
    /// <param name="i">Connessione</param>
    /// <param name="o">Hash di command sql genarato dai precedenti scan</param>
    private static void SetCommandsConnection(DbDataAdapter e, IDbConnection i, SQLCommands o)
    {
        // imposto solo i comandi di INSERT-UPDATE-DELETE non ancora presenti
        // riaggancia gli adapter con la connessione ole corrente

        if (e.InsertCommand == null)
        {
            e.InsertCommand = DB.Instance.NewDbCommand(o.DBInsertCommand.CommandText, i);

            foreach (SqlParameter p in o.DBInsertCommand.Parameters)
            {
                e.InsertCommand.Parameters.Add(new SqlParameter
                {
                    ParameterName = p.ParameterName,
                    SourceColumn = p.SourceColumn,
                    Direction = p.Direction,
                    SqlDbType = p.SqlDbType
                });
            }

            // Commands rebuilt from the cache get a 1200-second timeout, while the first-pass
            // builders below set 300 seconds.
            e.InsertCommand.CommandTimeout = 1200; //secondi
        }

        if (e.UpdateCommand == null)
        {
            e.UpdateCommand = DB.Instance.NewDbCommand(o.DBUpdateCommand.CommandText, i);
            foreach (SqlParameter p in o.DBUpdateCommand.Parameters)
            {
                e.UpdateCommand.Parameters.Add(new SqlParameter
                {
                    ParameterName = p.ParameterName,
                    SourceColumn = p.SourceColumn,
                    Direction = p.Direction,
                    SqlDbType = p.SqlDbType
                });
            }

            e.UpdateCommand.CommandTimeout = 1200; //secondi
        }

        if (e.DeleteCommand == null)
        {
            e.DeleteCommand = DB.Instance.NewDbCommand(o.DBDeleteCommand.CommandText, i);

            foreach (SqlParameter p in o.DBDeleteCommand.Parameters)
            {
                e.DeleteCommand.Parameters.Add(new SqlParameter
                {
                    ParameterName = p.ParameterName,
                    SourceColumn = p.SourceColumn,
                    Direction = p.Direction,
                    SqlDbType = p.SqlDbType
                });
            }

            e.DeleteCommand.CommandTimeout = 1200; //secondi
        }
    }

    /// <summary>Genera gli hash di stringhe sql usate in alter table</summary>
    private static SQLCommands GeneraHashRecord(DbDataAdapter e)
    {
        SQLCommands i = SQLCommands.Create(DB.Instance);

        i.DBInsertCommand.CommandText = e.InsertCommand.CommandText;
        foreach (SqlParameter s in e.InsertCommand.Parameters)
        {
            i.DBInsertCommand.Parameters.Add(new SqlParameter
            {
                ParameterName = s.ParameterName,
                SourceColumn = s.SourceColumn,
                Direction = s.Direction,
                SqlDbType = s.SqlDbType
            });
        }

        i.DBUpdateCommand.CommandText = e.UpdateCommand.CommandText;
        foreach (SqlParameter s in e.UpdateCommand.Parameters)
        {
            i.DBUpdateCommand.Parameters.Add(new SqlParameter
            {
                ParameterName = s.ParameterName,
                SourceColumn = s.SourceColumn,
                Direction = s.Direction,
                SqlDbType = s.SqlDbType
            });
        }

        i.DBDeleteCommand.CommandText = e.DeleteCommand.CommandText;
        foreach (SqlParameter s in e.DeleteCommand.Parameters)
        {
            i.DBDeleteCommand.Parameters.Add(new SqlParameter
            {
                ParameterName = s.ParameterName,
                SourceColumn = s.SourceColumn,
                Direction = s.Direction,
                SqlDbType = s.SqlDbType
            });
        }

        return i;
    }

    /// <summary>Verifica la presenta di dati aggiornati nel datatable</summary>
    public static bool HasChanges(DataTable e)
    {
        if (e == null)
        {
            return false;
        }

        foreach (DataRow row in e.Rows)
        {
            if (row.RowState != DataRowState.Unchanged)
            {
                return true;
            }
        }

        return false;
    }

    public static void BuildInsertCommand(DataTable e, DbDataAdapter i, IDbConnection o)
    {
        //costruisco il comando di insert
        i.InsertCommand = DB.Instance.NewDbCommand();
        i.InsertCommand.Connection = (DbConnection)o;
        // The bracketed names go through QuoteIdentifier, but the @ parameter names use the raw
        // column name, which must match the names AddParameter assigns.
        var s = "INSERT INTO [" + QuoteIdentifier(e.TableName) + "] (";
        var t = " VALUES (";

        foreach (DataColumn column in e.Columns)
        {
            if (!column.AutoIncrement && !string.Equals(column.ColumnName, "lastchanged", StringComparison.OrdinalIgnoreCase))
            {
                s += "[" + QuoteIdentifier(column.ColumnName) + "],";
                t += "@" + column.ColumnName + ",";
                AddParameter(i.InsertCommand, column, e.TableName, o);
            }
        }

        // Each loop pass leaves a trailing comma, and this drops the last character of each list
        // before the closing parentheses are appended.
        s = MyStrings.Left(s, s.Length - 1);
        t = MyStrings.Left(t, t.Length - 1);
        s = s + ")" + t + ")";
        i.InsertCommand.CommandText = s;

        //300 sec
        i.InsertCommand.CommandTimeout = 300;
    }

    /// <summary>Costruisce l'update command in base allo schema del datatable
    /// ignorando i campi primary key del datatable e chi sta in campiIgnoratiNellaScrittura</summary>
    /// <param name="e">Datatable</param>
    /// <param name="i">db adapter</param>
    /// <param name="o">Lista dei campi da non scrivere</param>
    /// <param name="s">Connessione</param>
    public static void BuildUpdateCommand(DataTable e, DbDataAdapter i, IList<string> o, IDbConnection s)
    {
        DataColumn l;
        var t = string.Empty;
        var a = string.Empty;
        var l1 = e.PrimaryKey;

        i.UpdateCommand = DB.Instance.NewDbCommand();
        i.UpdateCommand.Connection = (DbConnection)s;

        t = "UPDATE [" + QuoteIdentifier(e.TableName) + "] SET ";
        a = " WHERE ";

        foreach (DataColumn column in e.Columns)
        {
            l = (DataColumn)column;
            if (l.AutoIncrement || IsPrimaryKeyColumn(l.ColumnName, l1))
            {
                continue;
            }

            if (!(o != null && o.Contains(l.ColumnName)))
            {
                // The lastchanged column is left out of SET for every table except tblassetcustom,
                // where it is written like any other column.
                if (!string.Equals(l.ColumnName, "lastchanged", StringComparison.OrdinalIgnoreCase) || string.Equals(e.TableName, "tblassetcustom", StringComparison.OrdinalIgnoreCase))
                {
                    t += "[" + QuoteIdentifier(l.ColumnName) + "]=@" + l.ColumnName + ",";
                    AddParameter(i.UpdateCommand, l, e.TableName, s);
                }
            }
        }

        //genero solo parte var dato che l'update avverà in base alla primary key
        foreach (var item in l1)
        {
            l = item;
            a += "[" + QuoteIdentifier(l.ColumnName) + "]=@" + l.ColumnName + " and ";
            // Key parameters are added after the SET parameters; the order matches their place in
            // the text, though SqlClient binds them by name.
            AddParameter(i.UpdateCommand, l, e.TableName, s);
        }

        t = MyStrings.Left(t, t.Length - 1);
        a = MyStrings.Left(a, a.Length - 5);
        t += a;
        i.UpdateCommand.CommandText = t;
        //300 sec
        i.UpdateCommand.CommandTimeout = 300;
    }

    /// <summary>Costruice il command di delete</summary>
    public static void BuildDeleteCommand(DataTable e, DbDataAdapter i, IDbConnection o)
    {
        var s = e.PrimaryKey;
        i.DeleteCommand = DB.Instance.NewDbCommand();
        i.DeleteCommand.Connection = (DbConnection)o;

        var t = "DELETE FROM [" + QuoteIdentifier(e.TableName) + "] WHERE ";
        foreach (var item in s)
        {
            t += "[" + QuoteIdentifier(item.ColumnName) + "]=@" + item.ColumnName + " and ";
            AddParameter(i.DeleteCommand, item, e.TableName, o);
        }

        // Removes the trailing " and " left by the loop, five characters.
        t = MyStrings.Left(t, t.Length - 5);
        i.DeleteCommand.CommandText = t;
        //300 sec
        i.DeleteCommand.CommandTimeout = 300;
    }

    /// <summary>Aggiunge una colonna del DataTable al marshalling di una query. In base al tipo della colonna, controlla l'effettivo tipo nel SQL per
    /// prevenire errori causati da casting cambi di tipo (anche implicito) dei DataColumn.</summary>
    /// <param name="cmd">Command a cui aggiungere marshalling</param>
    /// <param name="column">DataColumn da convertire</param>
    /// <param name="tableName">Nome della tabella SQL</param>
    /// <param name="c">Connessione al DB</param>
    public static void AddParameter(DbCommand cmd, DataColumn column, string tableName, IDbConnection c)
    {
        var parameter = new SqlParameter();
        parameter.Direction = ParameterDirection.Input;
        parameter.ParameterName = "@" + column.ColumnName;
        parameter.SourceColumn = column.ColumnName;
        // This call may run a query against the table, so building commands needs a usable
        // connection even before any row is written.
        parameter.SqlDbType = GetSQLDBType(tableName, column.ColumnName, c);

        cmd.Parameters.Add(parameter);
    }

    /// <summary>
    /// Compares names case-insensitively with invariant culture; a null or empty key array means no
    /// column is treated as key.
    /// </summary>
    public static bool IsPrimaryKeyColumn(string cn, DataColumn[] keyArr)
    {
        var cn1 = cn;

        if (keyArr == null || keyArr.Length == 0)
        {
            return false;
        }

        return keyArr.Any(s => string.Equals(s.ColumnName, cn1, StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// Doubles each closing bracket so a name can sit inside [...] delimiters: a]b becomes a]]b. A
    /// null name stays null.
    /// </summary>
    private static string QuoteIdentifier(string name)
    {
        return name?.Replace("]", "]]");
    }

    /// <summary>
    /// Shared by all connections and tables; the "table.column" key ignores case, matching the
    /// lowercase table cache.
    /// </summary>
    private static readonly ConcurrentDictionary<string, SqlDbType> _sqlDbTypeCache = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    ///     Che tipo sql è in realtà la colonna nel datatable?
    ///     Necessario usare
    ///     <see cref="SqlParameter.SqlDbType" />
    ///     e non
    ///     <see cref="SqlParameter.DbType" />
    ///     perchè non ci sono coercion automatiche di conversioni. Così quando è
    ///     char lo casta in char (e non varchar). Se è un date castalo in data, un image in immage, un binay in binary ecc
    /// </summary>
    /// <param name="tableName">Nome tabella</param>
    /// <param name="columnName">Nome colonna</param>
    /// <param name="c">Connessione ole db</param>
    private static SqlDbType GetSQLDBType(string tableName, string columnName, IDbConnection c)
    {
        // Example: tableName t and column A give key "t.A", which also matches a later lookup for
        // "T.a".
        var key = tableName + "." + columnName;

        if (_sqlDbTypeCache.TryGetValue(key, out var cached))
        {
            return cached;
        }

        DB.Instance.OpenConn(c);

        var sql = string.Empty;
        try
        {
            // The WHERE 0=1 filter returns no rows, so only column metadata comes back, and
            // GetSchemaTable's single row carries the server type name in DataTypeName.
            using (DbCommand cmdColumntType = DB.Instance.NewDbCommand($"SELECT [{QuoteIdentifier(columnName)}] FROM [{QuoteIdentifier(tableName)}] where 0=1", c))
            {
                using (DbDataReader lettore_1 = cmdColumntType.ExecuteReader())
                {
                    using (DataTable objSchemaTable = lettore_1.GetSchemaTable())
                    {
                        sql = MyStrings.LCase(objSchemaTable.Rows[0]["DataTypeName"].ToString());
                    }
                }
            }
        }
        catch (Exception exx)
        {
            // On a failed query sql stays empty, which falls to the default branch below.
            Logger.DBG(exx, "Error during select for find sql db type for " + key);
        }

        SqlDbType type;
        // Type names are matched after lowercasing; numeric maps to Decimal, and any name not
        // listed here, or an empty one, becomes Variant.
        switch (sql)
        {
            case "bigint":
                type = SqlDbType.BigInt;
                break;
            case "bit":
                type = SqlDbType.Bit;
                break;
            case "datetime":
                type = SqlDbType.DateTime;
                break;
            case "decimal":
                type = SqlDbType.Decimal;
                break;
            case "float":
                type = SqlDbType.Float;
                break;
            case "image":
                type = SqlDbType.Image;
                break;
            case "int":
                type = SqlDbType.Int;
                break;
            case "ntext":
                type = SqlDbType.NText;
                break;
            case "real":
                type = SqlDbType.Real;
                break;
            case "smallint":
                type = SqlDbType.SmallInt;
                break;
            case "tinyint":
                type = SqlDbType.TinyInt;
                break;
            case "smallmoney":
                type = SqlDbType.SmallMoney;
                break;
            case "text":
                type = SqlDbType.Text;
                break;
            case "timestamp":
                type = SqlDbType.Timestamp;
                break;
            case "binary":
                type = SqlDbType.Binary;
                break;
            case "uniqueidentifier":
                type = SqlDbType.UniqueIdentifier;
                break;
            case "varbinary":
                type = SqlDbType.VarBinary;
                break;
            case "varchar":
                type = SqlDbType.VarChar;
                break;
            case "date":
                type = SqlDbType.Date;
                break;
            case "sql_variant":
                type = SqlDbType.Variant;
                break;
            case "money":
                type = SqlDbType.Money;
                break;
            case "nchar":
                type = SqlDbType.NChar;
                break;
            case "nvarchar":
                type = SqlDbType.NVarChar;
                break;
            case "smalldatetime":
                type = SqlDbType.SmallDateTime;
                break;
            case "char":
                type = SqlDbType.Char;
                break;
            case "numeric":
                type = SqlDbType.Decimal;
                break;
            default:
                Logger.DBG("Error during find sql db type " + sql);
                type = SqlDbType.Variant;
                break;
        }

        // The result is cached whether it came from a match or from the default, so a Variant from
        // a failed lookup is reused for the rest of the process; TryAdd keeps the first value if
        // two threads resolve the same key.
        _sqlDbTypeCache.TryAdd(key, type);
        return type;
    }

    /// <summary>
    /// Logs at error level when isDebugModeEdAdmin is true and at debug level otherwise; the
    /// exception is never rethrown, so callers of UpdateTable get no failure signal.
    /// </summary>
    private static void GestisciEccezioneUpdateDataTable(Exception ex, string message, bool isDebugModeEdAdmin)
    {
        if (isDebugModeEdAdmin)
        {
            Logger.Error(message, ex);
        }
        else
        {
            Logger.DBG(ex, message);
        }
    }

    #endregion Metodi Hash di Query Di Inserimento/Aggiornamento/Cancellazione
}
