/*
 * Caches an adapter and a schema-only table for each table key, so that repeated calls skip the
 * schema query. On a hit, the caller gets clones, and the adapter's select command is pointed at
 * the caller's connection. On a miss, the caller's own adapter and table are filled from a query
 * that returns no rows, and clones of them are stored. One static lock makes every call run one at
 * a time.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;

/// <summary>
///     Provides cached access to DataSets
/// </summary>
internal sealed class SchemaCache
{
    /// <summary>
    /// Maps a lowercased key to an ArrayAdapterTable that pairs an adapter with an empty schema
    /// table. Entries are only added here, never removed.
    /// </summary>
    private static readonly Hashtable _cache = [];
    private static readonly object _lock = new();

    /// <summary>
    ///     Gets the data adapter and schema table copy.
    /// </summary>
    /// <param name="tableName">The table name.</param>
    /// <param name="uniqueKeyForCache">The unique key for cache.</param>
    /// <param name="dataAdapter">The data adapter.</param>
    /// <param name="dataTable">The data table.</param>
    /// <param name="connection">The connection.</param>
    /// <param name="forLastchangedTable">if set to <c>true</c> [for lastchanged table].</param>
    public static void FillSchemaFromCache(string tableName, string uniqueKeyForCache,
        ref DbDataAdapter dataAdapter,
        ref DataTable dataTable, IDbConnection connection, bool forLastchangedTable)
    {
        // Lowercasing makes the key case-insensitive, so "Users" and "users" share one entry.
        uniqueKeyForCache = uniqueKeyForCache.ToLowerInvariant();
        lock (_lock)
        {
            if (_cache.ContainsKey(uniqueKeyForCache))
            {
                // Cloning keeps the cached adapter and table from being changed by callers, and
                // each caller gets its own copy.
                dataAdapter =
                    (DbDataAdapter)((ICloneable)((ArrayAdapterTable)_cache[uniqueKeyForCache]).Adapter).Clone();
                dataAdapter.SelectCommand.Connection = (DbConnection)connection;
                dataTable =
                    ((ArrayAdapterTable)_cache[uniqueKeyForCache]).Table.Clone();
            }
            else
            {
                try
                {
                    // On this path the caller must pass in a non-null adapter and table. The
                    // "where 0=1" condition returns no rows, so only the column schema is read.
                    dataAdapter.SelectCommand = DB.Instance.NewDbCommand(
                        "SELECT * FROM " + tableName + " where 0=1", connection);
                    // FillSchema also takes DataTableUpdater.SchemaLock, which makes it wait for
                    // any other code that holds that lock.
                    lock (DataTableUpdater.SchemaLock)
                    {
                        dataAdapter.FillSchema(dataTable,
                            SchemaType.Source);
                    }

                    // Marks lastchanged as nullable in the returned table; the cached clone below
                    // inherits this. A missing column throws and is logged below.
                    if (forLastchangedTable)
                    {
                        dataTable.Columns["lastchanged"]
                            .AllowDBNull = true;
                    }
                }
                catch (Exception e)
                {
                    // The failure is logged, not rethrown, so the cache step below still runs.
                    Logger.Info($"Error filling schema during get from cache {uniqueKeyForCache} {e.Message} {e.StackTrace}");
                }

                // Update the cache..
                try
                {
                    if (!_cache.ContainsKey(uniqueKeyForCache))
                    {
                        // Clones are stored so that later changes the caller makes to its adapter
                        // or table do not reach the cache.
                        var cd =
                            new ArrayAdapterTable
                            {
                                Adapter =
                                    (DbDataAdapter)
                                    ((ICloneable)dataAdapter).Clone(),
                                Table = dataTable.Clone()
                            };
                        _cache.Add(uniqueKeyForCache, cd);
                    }
                }
                catch (Exception e)
                {
                    Logger.Info(e, "Error during get from cache with unique key " + uniqueKeyForCache);
                }
            }
        }
    }
}
