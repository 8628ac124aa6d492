/*
 * Saves an asset's scan results (MAC addresses, UPS SNMP data and asset relations) and classifies
 * SNMP sysObjectID strings. The MAC and UPS savers load the asset's current rows into a DataTable
 * and build an empty copy of its schema from scan data. They then merge the two through
 * DatasetSynchronizer and write the result back with DataTableUpdater. Each saver catches and logs
 * its own exceptions, so a failed save does not reach the caller. SaveAssetRelations opens and
 * closes the connection itself, while the other savers use it as given.
 */
using System;
using System.Collections.Immutable;
using System.Data;
using System.Data.Common;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.MacAddress;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;

internal sealed partial class IpScanner : IIpScan
{
	/// <summary>
	/// Rebuilds the asset's MAC rows from the scan, upserts them on AssetID and Mac, then sets the
	/// asset's main MAC and marks the scanned MACs as last seen.
	/// </summary>
	private static void SaveAssetMacAddresses(IScanningAsset saParam, ScannedBy scannedBy, IDbConnection connection, IScanConfig config)
	{
		DataTable dt = new DataTable();
		DataTable dtNew = null;
		DbDataAdapter da = DB.Instance.NewDbDataAdapter();

		try
		{
			da.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM tblassetMacAddress where AssetID=@AssetId", connection);
			DB.Instance.AddParameterWithValue(da.SelectCommand, "@AssetId", saParam.AssetIdNumeric);
			da.Fill(dt);

			// Clone copies only the schema, so dtNew has the table's columns but none of its
			// loaded rows.
			dtNew = dt.Clone();
			dtNew.Clear();

			//Read the existing mac addresses when AssetType == -1, so it can be changed into another type.
			string existingMac = null;
			using var dbContext = dbContextFactory.Create(connection);

			// For an Unknown asset the current primary MAC is read before rows are rebuilt, so it
			// can be put first and written back to tblassets.
			if (saParam.AssetType == AssetTypes.Unknown)
			{
				existingMac = primaryMacSelector.GetPrimaryMacAddress(dbContext, saParam.AssetIdNumeric, saParam.IpAddress);
			}

			foreach (var mac in saParam.MacAddresses)
			{
				// A filtered MAC that comes back blank is skipped and gets no row.
				var macAddress = config.MacAddressBlackListFilter.Filter(mac);

				if (string.IsNullOrWhiteSpace(macAddress))
					continue;

				DataRow dr = dtNew.NewRow();

				dr["AssetID"] = saParam.AssetID;
				dr["mac"] = macAddress;
				dr["FoundByLastScanTypeBitmask"] = scannedBy;
				// A null SVI set counts as not SVI.
				dr["IsSvi"] = saParam.SviMacAddresses?.Contains(macAddress) ?? false;

				// The current primary MAC goes to index 0 so that it stays first among the new
				// rows.
				if (macAddress == existingMac)
				{
					dtNew.Rows.InsertAt(dr, 0);
				}
				else
				{
					dtNew.Rows.Add(dr);
				}
			}

			// With SNMP interface info present, existing rows get only the bitmask updated and
			// keep their stored IsSvi. Otherwise IsSvi is overwritten too.
			string[] updateFields = saParam.SnmpInterfaceInfo?.Count > 0 ? ["FoundByLastScanTypeBitmask"] : ["FoundByLastScanTypeBitmask", "IsSvi"];

			DatasetSynchronizer.UpsertRows(dt, dtNew, new[] { "AssetID", "Mac" }, updateFields);

			DataTableUpdater.UpdateTable(da, "SaveMacAddresses", dt, connection, false, updateFields);

			// When existingMac is set it wins over saParam.Mac. If both are blank, tblassets is
			// left unchanged.
			if (!string.IsNullOrWhiteSpace(saParam.Mac) || !string.IsNullOrWhiteSpace(existingMac))
			{
				DB.Instance.ExecuteNonQuery(connection, "UPDATE tblassets SET mac=@mac WHERE AssetID=@AssetID",
					DB.Instance.NewDBParameter("@mac", !string.IsNullOrWhiteSpace(existingMac) ? existingMac : saParam.Mac),
					DB.Instance.NewDBParameter("@AssetID", saParam.AssetIdNumeric));
			}

			// This takes the unfiltered scan list, so MACs dropped by the blacklist are still
			// passed here.
			assetMacAddressManager.MarkLastSeenByScanType(saParam.MacAddresses?.ToList(), scannedBy, true, dbContext);
		}
		catch (Exception e)
		{
			Logger.LogSection(LogSection.IpScanning, LogLevel.Error, saParam, e, $"Failed to persist MAC addresses (including IsSvi flags) for asset {saParam.AssetUnique}");
		}

		// Cleanup sits after the catch, so it runs whether or not the save failed.
		dtNew?.Dispose();
		dt.Dispose();
		da.SelectCommand?.Dispose();
		da.Dispose();
	}

	/// <summary>
	/// Returns true for a trimmed title that is one of the placeholder values, is in knownSysOids,
	/// or maps in the lookup cache to one of four network-type asset types. For example, " 1.0 "
	/// trims to "1.0" and returns true without a lookup.
	/// </summary>
	private static bool IsNetworkDeviceOid(string title)
	{
		if (string.IsNullOrWhiteSpace(title))
			return false;

		title = title.Trim();

		if (title == "0" || title == "0.0" || title == "0.1" || title == "1.0" || title == "1")
			return true;

		if (knownSysOids.Contains(title))
			return true;

		TsysOidLookupCachedRow lookup = ServiceStart.Repositories2.TsysOidLookup.GetData(title);
		return lookup != null && (lookup.ItemType == AssetTypes.NetworkInterface ||
		       lookup.ItemType == AssetTypes.OtherNetworkEquipment ||
		       lookup.ItemType == AssetTypes.UPS ||
		       lookup.ItemType == AssetTypes.Phone);
	}

	/// <summary>
	/// Matches the same placeholder values as IsNetworkDeviceOid plus one fixed OID, so a
	/// placeholder title is both ignored and counted as a network device.
	/// </summary>
	private static bool IsIgnoredSysOid(string title)
	{
		if (string.IsNullOrWhiteSpace(title))
			return false;

		title = title.Trim();

		if (title == "0" || title == "0.0" || title == "0.1" || title == "1.0" || title == "1" || title == "1.3.6.1.4.1.8072.3.2.10")
			return true;

		return false;
	}

	/// <summary>
	/// Only a prefix test after trimming: null or empty returns false.
	/// </summary>
	public static bool IsDellOid(string title)
	{
		if (title == null)
			return false;

		title = title.Trim();
		return title.StartsWith("1.3.6.1.4.1.674.10892.");
	}

	/// <summary>
	/// Does nothing without UPS info. Otherwise it builds a single new row and lets
	/// RemoveDuplicateRows reconcile it with the stored rows before the update.
	/// </summary>
	private static void SaveUpsSnmpInfo(ScanningAsset sa, IDbConnection connection)
	{
		if (sa.UpsSnmpInfo == null) return;
		DataTable dt = new DataTable();
		DataTable dtNew = null;

		try
		{
			using (DbDataAdapter da = DB.Instance.NewDbDataAdapter())
			{
				da.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM tblUps where AssetID=@AssetId", connection);
				DB.Instance.AddParameterWithValue(da.SelectCommand, "@AssetId", sa.AssetID);
				da.Fill(dt);
				dtNew = dt.Clone();
				dtNew.Clear();

				//We save the new information
				DataRow dr = dtNew.NewRow();
				dr["AssetId"] = sa.AssetID;
				sa.UpsSnmpInfo.FillDataRow(dr);
				dtNew.Rows.Add(dr);

				DatasetSynchronizer.RemoveDuplicateRows(dt, dtNew, "tblUps", null);
				DataTableUpdater.UpdateTable(da, "saveUpsSnmpInfo", dt, connection, false, null);
			}
		}
		catch (Exception e)
		{
			Logger.DBG(e, "Error saving ups smnp info for " + sa.AssetUnique);
		}

		dtNew?.Dispose();
		dt.Dispose();
	}

	/// <summary>
	/// For each relation, it looks for a matching row for the relation's direction and inserts one
	/// only when none is found.
	/// </summary>
	private static void SaveAssetRelations(IScanningAsset scanningAsset, IDbConnection connection)
	{
		try
		{
			if (scanningAsset.Relations == null) return;
			// The finally block closes the connection on every exit, including the early returns.
			DB.Instance.OpenConn(connection);
			foreach (var t in scanningAsset.Relations)
			{
				string query;
				switch (t.Direction)
				{
					case Relation.RelationDirection.Bidirectional:
						query = @"SELECT RelationID FROM tblAssetRelations WHERE ((ParentAssetID = @thisId AND ChildAssetID = @otherId) OR (ParentAssetID = @otherId AND ChildAssetID = @thisId)) AND Type = @type";

						break;
					case Relation.RelationDirection.Inverse:
						query = @"SELECT RelationID FROM tblAssetRelations WHERE ParentAssetID = @otherId AND ChildAssetID = @thisId AND Type = @type";

						break;

					case Relation.RelationDirection.Normal:
						query = @"SELECT RelationID FROM tblAssetRelations WHERE ParentAssetID = @thisId AND ChildAssetID = @otherId AND Type = @type";

						break;

					// An unrecognised direction returns from the whole method, so any later
					// relations are not saved.
					default:
						return;
				}

				var exists = DB.Instance.ExecuteScalar(connection, query,
					DB.Instance.NewDBParameter("@thisId", scanningAsset.AssetIdNumeric),
					DB.Instance.NewDBParameter("@otherId", t.RelatedAssetId),
					DB.Instance.NewDBParameter("@type", t.Type));

				// A null or DBNull result means no matching RelationID exists.
				if (exists == null || exists is DBNull)
				{
					switch (t.Direction)
					{
						case Relation.RelationDirection.Inverse:
						// Bidirectional is stored with the other asset as parent, the same as
						// Inverse. Its lookup matches either orientation, so it is not inserted
						// twice.
						case Relation.RelationDirection.Bidirectional:

							query = @"INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments) VALUES (@otherId, @thisId, @type, @comment)";

							break;
						case Relation.RelationDirection.Normal:

							query = @"INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments) VALUES (@thisId, @otherId, @type, @comment)";

							break;

						default:
							return;
					}

					DB.Instance.ExecuteNonQuery(connection, query,
						DB.Instance.NewDBParameter("@thisId", scanningAsset.AssetIdNumeric),
						DB.Instance.NewDBParameter("@otherId", t.RelatedAssetId),
						DB.Instance.NewDBParameter("@type", t.Type),
						DB.Instance.NewDBParameter("@comment", t.Comment));
				}

			}
		}
		catch (Exception e)
		{
			Logger.Info(scanningAsset, e);
		}
		finally
		{
			DB.Instance.CloseConn(connection);
		}
	}

	/// <summary>
	/// Holds a fixed, immutable list of three column names.
	/// </summary>
	internal static class MacColumns
	{
		internal static readonly ImmutableArray<string> names = ["AssetID", "AssetMacAddress", "IfIndex"];
	}
}
