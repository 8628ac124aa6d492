/*
 * Writes one history row per call. The schema of the table's "hist" companion is loaded into an
 * empty DataTable, the action code is set, the source row's values are copied into every
 * same-named column except lastchanged, and the row is saved through DataTableUpdater.
 * SaveSoftwareHistory adds all given entries to a database context and saves them with one
 * SaveChanges call. Both methods log errors from building or saving the rows instead of rethrowing
 * them.
 */
using System.Data;

using log4net;

using PrineMex.DL.Infrastructure;
using PrineMex.DL.Toolkit;
using PrineMex.IBL;
using PrineMex.Logging;
using System.Collections.Generic;
using PrineMex.Utilities.Writers;
using Miletra.EF.Toolkit;
using PrineMex.Domain.Softwares;

internal static class HistoryTracker
{
	public static void WriteTrackerHistory(int action, string section, DataRow dataRow, string table, IDbConnection sqlcon)
	{
		DataTable temp = new DataTable();
		System.Data.Common.DbDataAdapter dataAdapter = DB.Instance.NewDbDataAdapter();

		SchemaCache.FillSchemaFromCache(table + "hist", table + "hist", ref dataAdapter, ref temp, sqlcon, true);

		try
		{
			DataRow newRow = temp.NewRow();
			newRow["Action"] = action;

			foreach(DataColumn column in dataRow.Table.Columns)
			{
				// A value that cannot be stored in its history column is logged and skipped, so
				// the rest of the row is still saved.
				if(!string.Equals(column.ColumnName, "lastchanged", System.StringComparison.InvariantCultureIgnoreCase) && temp.Columns.Contains(column.ColumnName))
				{
					try
					{
						newRow[column.ColumnName] = dataRow[column.ColumnName];
					}
					catch(System.Exception ex)
					{
						Logger.DBG(ex, "Error setting rowHistory during add tracker");
					}
				}
			}

			temp.Rows.Add(newRow);

			DataTableUpdater.UpdateTable(dataAdapter, "tracker"+ section, temp, sqlcon, false, null);
		}
		catch(System.Exception e)
		{
			Logger.Info($"Error adding tracker {section} {e.Message} {e.StackTrace}");
		}

		//clear memory
		temp.Dispose();
		dataAdapter.Dispose();
	}
	
	public static void SaveSoftwareHistory(ICollection<SoftwareHistory> softwareHistories)
	{
		try
		{
			using(var cm = new ContextManager(new DbContextFactory()))
			{
				cm.Context.Set<SoftwareHistory>().AddRange(softwareHistories);
				cm.Context.SaveChanges();
			}
		}
		catch(System.Exception ex)
		{
			Logger.Info(ex, "Error adding softwarehistory");
		}
	}
}
