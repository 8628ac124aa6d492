/*
 * Reconciles a stored DataTable with a freshly scanned one in place: stored rows with no scanned
 * counterpart are deleted, unmatched scanned rows are appended as copies, and matched rows get
 * selected values refreshed. SyncTableRows and RemoveDuplicateRows match rows by comparing every
 * considered column pairwise. CompareDataSets and UpsertRows match by key columns through lookup
 * dictionaries keyed by BuildRowKey. CompareDataSets runs ProcessNewScanNonkeyChanges before
 * RemoveMissingOriginalRows, because the second deletes whatever original rows the first left
 * unclaimed. History rows go to HistoryTracker only when the section's wait-time entry enables
 * tracking and ShouldTrackChanges returns false. MatchSortedLists separately reduces two sortable
 * lists to the distinct items each holds that the other lacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PrineMex.Database;
using PrineMex.Enums;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;

internal sealed class DatasetSynchronizer
{
	/// <summary>
	/// Sections in this set never get trackAssets turned on in SyncTableRows or CompareDataSets,
	/// whatever their wait-time entry says, so they write no history rows.
	/// </summary>
	private static readonly HashSet<string> ExcludedFromWaitTime = new HashSet<string>(["MAC", "LINUX", "HYPERV", "HYPERVETHERNET", "SHAREPERMISSIONS"], StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// In the SOFTWARE section these columns do not decide whether rows match; a matched original
	/// instead takes their values from the scanned row, some only when present or non-empty.
	/// </summary>
	private static readonly HashSet<string> ExcludedColumnsForSoftwareScan = new HashSet<string>(["CurrentUser", "MSI", "InstallDate", "InstallLocation", "MsStore"], StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// Compares every scanned row with every original row, so the cost grows with the product of
	/// the two row counts. Values are read by the original table's column names from both rows, so
	/// the scanned table needs those columns too.
	/// </summary>
	public static void SyncTableRows(string section, DataTable tblOriginal, DataTable tblNewScan,string table,IScanningAsset myAsset,IDbConnection sqlcon)
	{
		bool trackAssets    = false;
		// True unless the section's wait-time entry has already been scanned, so history is
		// written only for a section with an earlier scan.
		bool isTableType    = ShouldTrackChanges(section, myAsset);
		bool isSoftwareScan = string.Equals(section, "SOFTWARE", StringComparison.InvariantCultureIgnoreCase);

		//if they are both not containing any rows, no need to process 
		if(tblOriginal.Rows.Count == 0 && tblNewScan.Rows.Count == 0)
			return;

		// Tracking needs both a wait-time entry for the section and its Trackchanges flag set; a
		// section without an entry stays untracked.
		if(!ExcludedFromWaitTime.Contains(section) && myAsset.TblWaitTime.TryGetValue(section, out var tableConfig))
		{
			trackAssets = tableConfig.Trackchanges == true;
		}

		// Starts with every original index; each index still here after the scan loop had no
		// matching scanned row and is deleted.
		var visitedOriginalItems		= new HashSet<int>();
		var newItemsToBeAdded			= new List<DataRow>();
		// After a successful match this points at the matched original row, which the refresh and
		// removal steps below use.
		int lastVisitedOriginalItemIndex	= 0;

		for(int x = 0; x < tblOriginal.Rows.Count; x++)
			visitedOriginalItems.Add(x);

		for(int x = 0; x < tblNewScan.Rows.Count; x++)
		{
			bool itemIsStillPresent = false; //is this item of the new scan still present in the old scan?

			for(int y = 0; y < tblOriginal.Rows.Count; y++)
			{
				lastVisitedOriginalItemIndex = y;
				itemIsStillPresent = true;

				bool isFirstColumn = true;

				foreach(DataColumn col in tblOriginal.Columns)
				{
					// For the winsat section a decimal value is compared numerically, so 1.50 and
					// 1.5 count as equal where the string comparison below would see "1.50" and
					// "1.5" as different.
					if(string.Equals(section, "winsat", StringComparison.InvariantCultureIgnoreCase) && Type.GetTypeCode(tblOriginal.Rows[y][col.ColumnName].GetType()) == TypeCode.Decimal)
					{
						if(isFirstColumn || col.AutoIncrement || ((decimal)tblNewScan.Rows[x][col.ColumnName]).Equals((decimal)tblOriginal.Rows[y][col.ColumnName]))
						{
							isFirstColumn = false;
							continue;
						}

						itemIsStillPresent = false;
						break;
					}

					// A column is skipped when it is the first column, lastchanged, a software
					// exclusion in the SOFTWARE section, or guestassetid in the HYPERV section;
					// all other values must match as case-insensitive strings.
					if(isFirstColumn == false && !string.Equals(col.ColumnName, "lastchanged", StringComparison.OrdinalIgnoreCase) &&
						(isSoftwareScan == false || ExcludedColumnsForSoftwareScan.Contains(col.ColumnName) == false) &&
						(string.Equals(section, "HYPERV", StringComparison.OrdinalIgnoreCase) == false || string.Equals(col.ColumnName, "guestassetid", StringComparison.OrdinalIgnoreCase) == false))
					{
						//we now only take into account columns that are not columnname "lastchanged" and not 'AutoIncrement'
						if(!col.AutoIncrement && !string.Equals(tblNewScan.Rows[x][col.ColumnName].ToString(), tblOriginal.Rows[y][col.ColumnName].ToString(), StringComparison.InvariantCultureIgnoreCase))
						{
							itemIsStillPresent = false;
							break;
						}
					}

					isFirstColumn = false;
				}

				// A match ends the search only if that original row has not been claimed by an
				// earlier scanned row, so with originals [A, A] and scanned [A, A] the scanned
				// rows pair with indexes 0 and 1 in turn.
				if(itemIsStillPresent && visitedOriginalItems.Contains(lastVisitedOriginalItemIndex))
					break;
			}

			//this item is new or it was changed
			if(!itemIsStillPresent)
			{
				//add it to the new list
				newItemsToBeAdded.Add(tblNewScan.Rows[x]);
				continue;
			}

			// A matched software row takes currentuser and msi from the scan, MsStore when both
			// tables have it, and install date and location only when the scanned value is
			// non-empty, so an empty scanned value keeps the stored one.
			if(isSoftwareScan)
			{
				tblOriginal.Rows[lastVisitedOriginalItemIndex]["currentuser"] = tblNewScan.Rows[x]["currentuser"];
				tblOriginal.Rows[lastVisitedOriginalItemIndex]["msi"]         = tblNewScan.Rows[x]["msi"];

				if(tblOriginal.Columns.Contains("MsStore") && tblNewScan.Columns.Contains("MsStore"))
					tblOriginal.Rows[lastVisitedOriginalItemIndex]["MsStore"] = tblNewScan.Rows[x]["MsStore"];

				if(tblOriginal.Rows[lastVisitedOriginalItemIndex]["Installdate"] != tblNewScan.Rows[x]["Installdate"] && tblNewScan.Rows[x]["Installdate"].ToString() != string.Empty)
					tblOriginal.Rows[lastVisitedOriginalItemIndex]["Installdate"] = tblNewScan.Rows[x]["Installdate"];

				if(tblOriginal.Columns.Contains("InstallLocation") && tblNewScan.Columns.Contains("InstallLocation") && tblOriginal.Rows[lastVisitedOriginalItemIndex]["InstallLocation"] != tblNewScan.Rows[x]["InstallLocation"] && tblNewScan.Rows[x]["InstallLocation"].ToString() != string.Empty)
					tblOriginal.Rows[lastVisitedOriginalItemIndex]["InstallLocation"] = tblNewScan.Rows[x]["InstallLocation"];
			}
			else if(string.Equals(section, "HYPERV", StringComparison.InvariantCultureIgnoreCase) && tblOriginal.Rows[lastVisitedOriginalItemIndex].Table.Columns.Contains("guestassetid") && string.IsNullOrEmpty(tblOriginal.Rows[lastVisitedOriginalItemIndex]["guestassetid"].ToString()) && tblOriginal.Rows[lastVisitedOriginalItemIndex]["guestassetid"] != tblNewScan.Rows[x]["guestassetid"])
			{
				// guestassetid was left out of matching in HYPERV; this branch only fills it while
				// the stored value is empty, so an existing value is not overwritten here.
				tblOriginal.Rows[lastVisitedOriginalItemIndex]["guestassetid"] = tblNewScan.Rows[x]["guestassetid"];
			}

			// Claiming the original row keeps it out of the deletion pass below.
			visitedOriginalItems.Remove(lastVisitedOriginalItemIndex);
		}

		//anything left in "visitedOriginalItems" equals null (so is completely removed)
		foreach(int deletedIndex in visitedOriginalItems)
		{
			// History is written before Delete because a deleted row's current values can no
			// longer be read.
			if(trackAssets && !isTableType)
			{
				HistoryTracker.WriteTrackerHistory((int)PrineMex.Enums.Action.Deleted, section, tblOriginal.Rows[deletedIndex], table, sqlcon);
			}

			//remove the row
			tblOriginal.Rows[deletedIndex].Delete();
		}

		//now add the newly changed items
		foreach(DataRow newRow in newItemsToBeAdded)
		{
			// ItemArray copies values by position, so both tables need the same column order.
			var newTableRow = tblOriginal.NewRow();
			newTableRow.ItemArray = newRow.ItemArray;
			tblOriginal.Rows.Add(newTableRow);

			if(trackAssets && !isTableType)
			{
				HistoryTracker.WriteTrackerHistory((int)PrineMex.Enums.Action.Added, section, newTableRow, table, sqlcon);
			}
		}
	}


	/// <summary>
	/// Key-based reconciliation: throws when no key columns are given, returns an empty result for
	/// a null table or when both tables are empty, and otherwise changes RstOriginal in place while
	/// counting Added, Updated and Deleted rows.
	/// </summary>
	public static CompareDatasetsResult CompareDataSets(CompareDataSetsModel vM)
	{
		if(vM.KeyColumns.IsNullOrEmpty())
		{
			throw new CustomException("KeyColumns");
		}

		var result = new CompareDatasetsResult();

		//Checking whether configurations make sense
		if(vM.RstOriginal == null || vM.RstNewScan == null) return result;

		//if they are both not containing any rows, no need to process
		if(vM.RstOriginal.Rows.Count == 0 && vM.RstNewScan.Rows.Count == 0)
			return result;

		var trackAssets = false;
		var isTableType = ShouldTrackChanges(vM.Section, vM.MyScanningAsset);

		if(!ExcludedFromWaitTime.Contains(vM.Section) && vM.MyScanningAsset.TblWaitTime.TryGetValue(vM.Section, out var tableConfig))
		{
			trackAssets = tableConfig.Trackchanges == true;
		}

		// lastchanged is always ignored on top of any caller-supplied names, which match
		// case-insensitively.
		var ignoreColumns = vM.IgnoreColumns.IsNullOrEmpty()
			? new[] { "lastchanged" }.ToHashSet(StringComparer.OrdinalIgnoreCase)
			: vM.IgnoreColumns.Concat(["lastchanged"]).ToHashSet(StringComparer.OrdinalIgnoreCase);

		// Since TS 6.9: Filtering should only be applied to rows that are considered during the comparison.
		//Namely, ordinal starting from 1 (skipping the "id" column) and not AutoIncrement columns.

		var filterConditionForRowsConsideredInComparison = new Func<System.Data.DataColumn, bool>(column =>
			ignoreColumns.Contains(column.ColumnName) == false &&
			column.Ordinal != 0 &&
			column.AutoIncrement == false
		);

		// Ordinals come from the original table and are also used on scanned rows, so both tables
		// must share column order. Key columns stay in this list unless they are ignored too.
		var itemColIndexes = vM.RstOriginal.Columns
			.Cast<DataColumn>()
			.Where(filterConditionForRowsConsideredInComparison)
			.Select(delegate (System.Data.DataColumn c)
			{
				return c.Ordinal;
			}).ToArray();

		// Key ordinals follow the table's column order, not the order of KeyColumns; names not
		// found in the table are dropped, and if none match, every row builds the same key.
		var keyColIndexes = vM.RstOriginal.Columns
			.Cast<DataColumn>()
			.Where(c =>
				vM.KeyColumns.Contains(c.ColumnName, StringComparer.OrdinalIgnoreCase)
			)
			.Select(delegate (System.Data.DataColumn c)
			{
				return c.Ordinal;
			}).ToArray();

		// Keys compare exactly by default and case-insensitively only for the VCenterHost asset
		// type, unless the caller supplies a comparer.
		var keyComparer = vM.KeyComparer ?? GetDefaultKeyComparer(vM.MyScanningAsset);
		// Each key maps to the original indexes carrying it, in table order. Example: rows 0 and 3
		// with key A give A -> [0, 3]; one scanned A row claims 0, and row 3 is later deleted.
		var originalRowsByKey = new Dictionary<string, List<int>>(vM.RstOriginal.Rows.Count, keyComparer);

		for (int i = 0; i < vM.RstOriginal.Rows.Count; i++)
		{
			var key = BuildRowKey(vM.RstOriginal.Rows[i], keyColIndexes);
			if (!originalRowsByKey.TryGetValue(key, out var indexes))
			{
				indexes = new List<int>();
				originalRowsByKey[key] = indexes;
			}
			indexes.Add(i);
		}

		// The update pass removes every claimed index from the map, so the removal pass that
		// follows deletes exactly the unclaimed originals.
		ProcessNewScanNonkeyChanges(vM, originalRowsByKey, itemColIndexes, keyColIndexes, keyComparer, trackAssets, isTableType, result);
		RemoveMissingOriginalRows(vM, originalRowsByKey, trackAssets, isTableType, result);

		return result;
	}

	private static IEqualityComparer<string> GetDefaultKeyComparer(IScanningAsset asset)
	{
		if(asset != null && asset.AssetType == PrineMex.Utilities.BaseClasses.AssetTypes.VCenterHost)
			return StringComparer.OrdinalIgnoreCase;

		return StringComparer.Ordinal;
	}

	/// <summary>
	/// Every index still in the map belongs to an original row that no scanned row claimed; each is
	/// deleted and counted in Deleted.
	/// </summary>
	private static void RemoveMissingOriginalRows(CompareDataSetsModel vM, IDictionary<string, List<int>> originalRowsByKey, bool trackAssets, bool isTableType, CompareDatasetsResult result)
	{
		var rows = vM.RstOriginal.Rows;
		foreach(var index in originalRowsByKey.Values.SelectMany(x => x))
		{
			if(trackAssets && !isTableType)
			{
				HistoryTracker.WriteTrackerHistory((int)PrineMex.Enums.Action.Deleted, vM.Section, rows[index], vM.Table, vM.SqlCon);
			}

			rows[index].Delete();
			result.Deleted++;
		}
	}

	/// <summary>
	/// Handles each distinct scanned key in scan order. An unknown key appends a copy and counts as
	/// Added. A known key refreshes the first unclaimed original with that key and counts as
	/// Updated only if a value actually changed.
	/// </summary>
	private static void ProcessNewScanNonkeyChanges(CompareDataSetsModel vM, IDictionary<string, List<int>> originalRowsByKey, int[] itemColIndexes, int[] keyColIndexes, IEqualityComparer<string> keyComparer, bool trackAssets, bool isTableType, CompareDatasetsResult result)
	{
		var rows = vM.RstOriginal.Rows;
		var scannedKeys = new HashSet<string>(keyComparer);
		foreach(DataRow newRow in vM.RstNewScan.Rows)
		{
			var key = BuildRowKey(newRow, keyColIndexes);
			// Only the first scanned row per key, under the same comparer, is used; later rows
			// with that key are ignored entirely.
			if(!scannedKeys.Add(key))
			{
				continue;
			}

			if(!originalRowsByKey.TryGetValue(key, out var indexes))
			{
				var insertedRow = vM.RstOriginal.NewRow();
				insertedRow.ItemArray = newRow.ItemArray;
				rows.Add(insertedRow);
				// The history entry is built from the scanned row, which holds the same values as
				// the inserted copy.
				AddTrackerHistory(PrineMex.Enums.Action.Added, vM.Section, vM.Table, vM.SqlCon, trackAssets, isTableType, newRow);
				result.Added++;
				continue;
			}

			var existingRow = rows[indexes[0]];
			var hasChanged = false;
			// Values compare as case-insensitive strings and are copied only when they differ, so
			// a change of letter case alone neither updates the stored value nor counts as a
			// change.
			foreach(var col in itemColIndexes)
			{
				if(!string.Equals(existingRow[col].ToString(), newRow[col].ToString(), StringComparison.InvariantCultureIgnoreCase))
				{
					existingRow[col] = newRow[col];
					hasChanged = true;
				}
			}

			// guestassetid counts as a change only while the stored value is empty, the same
			// fill-in rule SyncTableRows uses.
			if(string.Equals(vM.Section, "HYPERV", StringComparison.InvariantCultureIgnoreCase) &&
				existingRow.Table.Columns.Contains("guestassetid") &&
				string.IsNullOrEmpty(existingRow["guestassetid"].ToString()) &&
				existingRow["guestassetid"] != newRow["guestassetid"])
			{
				existingRow["guestassetid"] = newRow["guestassetid"];
				hasChanged = true;
			}

			if(hasChanged)
			{
				AddTrackerHistory(PrineMex.Enums.Action.Changed, vM.Section, vM.Table, vM.SqlCon, trackAssets, isTableType, newRow);
				result.Updated++;
			}

			// Because repeated scanned keys are skipped, at most one original per key is claimed
			// here; any further originals with that key stay in the map and are deleted.
			indexes.RemoveAt(0);
			if(indexes.Count == 0)
			{
				originalRowsByKey.Remove(key);
			}
		}
	}

	private static void AddTrackerHistory(PrineMex.Enums.Action action, string section, string table, IDbConnection sqlcon, bool trackAssets, bool isTableType, DataRow row)
	{
		if(trackAssets && !isTableType)
		{
			HistoryTracker.WriteTrackerHistory((int)action, section, row, table, sqlcon);
		}
	}


	/// <summary>
	/// Returns false only when the section has a wait-time entry whose Id already appears in
	/// SectionLastScannedTimes. A null times dictionary, a section without an entry, or any
	/// exception all give true, which callers treat as suppressing history.
	/// </summary>
	public static bool ShouldTrackChanges(string section,IScanningAsset myAsset)
	{
		try
		{
			if(myAsset.SectionLastScannedTimes != null && myAsset.TblWaitTime.TryGetValue(section, out var value))
			{
				return !myAsset.SectionLastScannedTimes.ContainsKey(value.Id);
			}
			return true;
		}
		catch
		{
			return true;
		}
	}



	/// <summary>
	/// Uses the same pairwise matching as SyncTableRows without section rules. A scanned row
	/// matching any original is dropped and keeps that original; unmatched originals are deleted
	/// and unmatched scanned rows appended. A match does not check whether the original was already
	/// claimed, so two identical scanned rows both keep the first matching original.
	/// </summary>
	public static void RemoveDuplicateRows(DataTable originalRows, DataTable newRows, string section, IList<string> ignoreColumns)
	{
		if(originalRows == null || newRows == null)
			return;
		if(originalRows.Rows.Count == 0 && newRows.Rows.Count == 0)
			return;


		var ignoreColumnsAsSet = (ignoreColumns.IsNullOrEmpty() ? new[] { "lastchanged" } : ignoreColumns.Concat(["lastchanged"])).ToHashSet(StringComparer.InvariantCultureIgnoreCase);
		var uselessIndexes = new HashSet<int>();
		var newItems = new List<DataRow>();
		var lastDifferent = 0;

		for(int i=0; i<originalRows.Rows.Count; i++)
			uselessIndexes.Add(i);

		for(int i = 0; i < newRows.Rows.Count; i++)
		{
			
			var isfound = false;

			for(int j = 0; j < originalRows.Rows.Count; j++)
			{
				// The loop breaks at the first match, so lastDifferent holds the matched
				// original's index.
				lastDifferent = j;

				var samerow = true;
				var isFirst = true;

				foreach(System.Data.DataColumn col in originalRows.Columns)
				{
					//we now only take into account columns that are not columnname "lastchanged" and not 'AutoIncrement'
					if(!isFirst && !col.AutoIncrement && ignoreColumnsAsSet.Contains(col.ColumnName) == false && string.Equals(newRows.Rows[i][col.ColumnName].ToString(), originalRows.Rows[j][col.ColumnName].ToString(), StringComparison.InvariantCultureIgnoreCase) == false)
					{
						samerow = false;
						break;
					}

					isFirst = false;
				}

				if(samerow == true)
				{
					isfound = true;
					break;
				}
			}

			if(isfound == false)
			{
				newItems.Add(newRows.Rows[i]);
			}
			else
			{
				//already not considered as new or changed
				uselessIndexes.Remove(lastDifferent);
			}

		}

		foreach(var index in uselessIndexes)
		{
			originalRows.Rows[index].Delete();
		}

		foreach(var row in newItems)
		{
			var addedRow = originalRows.NewRow();
			addedRow.ItemArray = row.ItemArray;
			originalRows.Rows.Add(addedRow);
		}




	}



	/// <summary>
	/// Key-based variant without history or counts. Keys are read by column name, so lookup works
	/// whatever the column order, but tracked values are read by ordinal and need the same column
	/// order in both tables. Throws ArgumentNullException when no keys are given.
	/// </summary>
	public static void UpsertRows(DataTable originalRows, DataTable newRows, IList<string> keyColumns, IList<string> ignoreColumns)
	{

		if(keyColumns.IsNullOrEmpty())
		{
			throw new ArgumentNullException(nameof(keyColumns));
		}

		if(originalRows == null || newRows == null)
			return;
		if(originalRows.Rows.Count == 0 && newRows.Rows.Count == 0)
			return;



		var keyColumnsAsSet = keyColumns.ToHashSet(StringComparer.OrdinalIgnoreCase);
		var ignoreColumnsAsSet = (ignoreColumns.IsNullOrEmpty() ? new[] { "lastchanged" } : ignoreColumns.Concat(["lastchanged"])).ToHashSet(StringComparer.OrdinalIgnoreCase);
		// Key values are never rewritten, since matching already found them equal ignoring case.
		var columnIndexesToBeTracked = originalRows.Columns
			.Cast<DataColumn>()
			.Where(column =>
				!column.AutoIncrement && column.Ordinal != 0 &&
				!keyColumnsAsSet.Contains(column.ColumnName) &&
				!ignoreColumnsAsSet.Contains(column.ColumnName)
			)
			.Select(delegate (System.Data.DataColumn c)
			{
				return c.Ordinal;
			}).ToArray();

		var indexes = new Dictionary<string, int>(originalRows.Rows.Count,
			StringComparer.OrdinalIgnoreCase);
		// TryAdd keeps the first original for a repeated key, so later duplicates are never
		// matched and are deleted below. Keys compare case-insensitively.
		for(var i = 0; i < originalRows.Rows.Count; i++)
			indexes.TryAdd(BuildRowKey(originalRows.Rows[i], keyColumns), i);

		// Collects indexes of originals matched by some scanned row; those are kept and all others
		// are deleted.
		var uselessIndexes = new HashSet<int>(originalRows.Rows.Count);

		var newItems = new List<DataRow>();

		for(int newRowIndex = 0; newRowIndex < newRows.Rows.Count; newRowIndex++)
		{
			// -1 marks a key absent from the original. Scanned rows sharing a key all update the
			// same original in turn, so the last one's values win.
			int originalRowIndex = indexes.GetValueOrDefault(BuildRowKey(newRows.Rows[newRowIndex], keyColumns), -1);
			if (originalRowIndex != -1)
			{
				uselessIndexes.Add(originalRowIndex);
				foreach (int index in columnIndexesToBeTracked)
					if (!string.Equals(originalRows.Rows[originalRowIndex][index].ToString(), newRows.Rows[newRowIndex][index].ToString(), StringComparison.InvariantCultureIgnoreCase))
						originalRows.Rows[originalRowIndex][index] = newRows.Rows[newRowIndex][index];
            }
            else
			{
				newItems.Add(newRows.Rows[newRowIndex]);
			}
		}

		// Walking backwards means a row that Delete removes outright from the collection does not
		// shift the indexes still to be checked.
		for (int originalRowIndex = originalRows.Rows.Count - 1; originalRowIndex >= 0; originalRowIndex--) {
			if (!uselessIndexes.Contains(originalRowIndex))
				originalRows.Rows[originalRowIndex].Delete();
		}

		foreach(var row in newItems)
		{
			var addedRow = originalRows.NewRow();
			addedRow.ItemArray = row.ItemArray;
			originalRows.Rows.Add(addedRow);
		}

	}

	/// <summary>
	/// A single key column gives its plain string value. Several are joined with a '\0' separator,
	/// so the values "A" and "BC" give A, NUL, BC, which keeps them distinct from "AB" and "C".
	/// </summary>
	private static string BuildRowKey(DataRow row, int[] indexes)
	{
		if (indexes.Length == 1)
			return row[indexes[0]].ToString();

		var sb = new StringBuilder();
		for(int i = 0; i < indexes.Length; ++i)
		{
			if(i > 0)
				sb.Append('\0');
			sb.Append(row[indexes[i]]);
		}

		return sb.ToString();
	}

	/// <summary>
	/// Same key format as the ordinal overload, reading columns by name in the order the caller
	/// gives.
	/// </summary>
	private static string BuildRowKey(DataRow row, IList<string> columns)
	{
		if (columns.Count == 1)
			return row[columns[0]].ToString();

		var sb = new StringBuilder();
		for(int i = 0; i < columns.Count; ++i)
		{
			if(i > 0)
				sb.Append('\0');
			sb.Append(row[columns[i]]);
		}

		return sb.ToString();
	}

	/// <summary>
	/// Each item's own CompareTo serves as the cross comparison.
	/// </summary>
	public static void MatchSortedLists<T>(List<T> firstList, List<T> secondList) where T : IComparable
	{
		MatchSortedLists<T, T>(firstList, secondList, new ComparableComparer<T>());
	}
	/// <summary>
	/// Lets items of two types be compared in either argument order; MatchSortedLists calls only
	/// the first overload.
	/// </summary>
	public interface ICrossComparer<in T0, in T1>
	{
		int Compare222(T0 first, T1 second);
		int Compare222(T1 first, T0 second);
	}
	/// <summary>
	/// With both type parameters equal to T0, the interface's two methods share one signature, so
	/// this single method implements both.
	/// </summary>
	private sealed class ComparableComparer<T0> : ICrossComparer<T0, T0> where T0 : IComparable
	{
		public int Compare222(T0 first, T0 second)
		{
			return first.CompareTo(second);
		}
	}
	/// <summary>
	/// Sorts both lists in place by their default ordering, then walks them like a merge,
	/// collapsing each run of equal items to one. Items found in both lists are dropped and the
	/// rest stay in their own list. The comparer must agree with that ordering or matches are
	/// missed. Example: [4,2,1,2] and [3,2] end as [1,4] and [3].
	/// </summary>
	public static void MatchSortedLists<T1, T2>(List<T1> firstList, List<T2> secondList, ICrossComparer<T1, T2> comparer)
		where T1 : IComparable
		where T2 : IComparable
	{

		firstList.Sort();
		secondList.Sort();

		int i = 0, j = 0, cmp;
		var fstPeriodMerged = new List<T1>();
		var sndPeriodMerged = new List<T2>();

		while(i < firstList.Count && j < secondList.Count)
		{

			// Advancing to the last item of each run of equal neighbours means duplicates are
			// compared only once.
			while(j < secondList.Count - 1 && secondList[j].CompareTo(secondList[j + 1]) == 0)
				++j;

			while(i < firstList.Count - 1 && firstList[i].CompareTo(firstList[i + 1]) == 0)
				++i;


			cmp = comparer.Compare222(firstList[i], secondList[j]);
			// The item exists in both lists, so it is kept in neither.
			if(cmp == 0)
			{
				++i;
				++j;
			}
			else if(cmp < 0)
			{
				fstPeriodMerged.Add(firstList[i]);
				++i;
			}
			else // cmp > 0
			{
				sndPeriodMerged.Add(secondList[j]);
				++j;
			}
		}

		// Leftovers after the other list ran out: the last item of each equal run is kept. The
		// final element has no successor to compare with, so it is handled after these loops.
		while(j < secondList.Count - 1)
		{
			var cmp1 = (secondList[j]).CompareTo(secondList[j + 1]);
			if(cmp1 != 0)
				sndPeriodMerged.Add(secondList[j]);
			++j;
		}
		while(i < firstList.Count - 1)
		{
			cmp = firstList[i].CompareTo(firstList[i + 1]);
			if(cmp != 0)
				fstPeriodMerged.Add(firstList[i]);
			++i;
		}


		// i equals Count - 1 only when the last element was not yet consumed; if the main loop
		// consumed it, i has reached Count and nothing is added.
		if(i == firstList.Count - 1)
			fstPeriodMerged.Add(firstList[i]);
		if(j == secondList.Count - 1)
			sndPeriodMerged.Add(secondList[j]);

		// Both lists are replaced in place, so callers see the results through the references they
		// passed in.
		firstList.Clear();
		firstList.Capacity = fstPeriodMerged.Count;
		firstList.AddRange(fstPeriodMerged);
		secondList.Clear();
		secondList.Capacity = sndPeriodMerged.Count;
		secondList.AddRange(sndPeriodMerged);
	}
}
