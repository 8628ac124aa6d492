/*
 * Writes the Mac part of a scanning asset's scan result into per-section database tables, all over
 * one connection supplied by the caller. SaveMacInfo runs one Save method per section in a fixed
 * order. Each Save method writes the scanned data when it is present, or deletes the asset's rows
 * from that section's table when the data is null or empty. Most sections load the stored rows
 * into a DataTable through a data adapter, build a table with the same schema from the scan, let
 * DatasetSynchronizer reconcile the two, and write the result back with DataTableUpdater.
 * Applications instead go through a database context with bulk delete, insert and update, and
 * firewall rules are upserted only when a feature toggle is on. Most section helpers catch and log
 * their own errors, so one failing section does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Logging;
using Miletra.FeatureToggles;
using Miletra.Scanning.Extensions;
using PrineMex.Database;
using PrineMex.Domain.Softwares;
using PrineMex.IDL.Softwares;
using Microsoft.Data.SqlClient;
using PrineMex.DL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.DateSources;
using Miletra.EF.Toolkit;

namespace PrineMex.Mac
{
	/// <summary>
	/// Implements IMacRepository and keeps no per-scan state; the only shared state is the lock
	/// used by InsertSoftwareUnis calls on the same instance.
	/// </summary>
	public class MacRepository : IMacRepository
	{
		/// <summary>
		/// Loads and bulk-writes stored Mac applications through the context that
		/// InsertApplications passes in.
		/// </summary>
		private readonly IMacApplicationRepository _macApplicationRepository;
		/// <summary>
		/// Reads software uni catalog entries filtered by OS type and bulk-inserts new ones.
		/// </summary>
		private readonly ISoftwareUniRepository _softwareUniRepository;
		/// <summary>
		/// Guards InsertSoftwareUnis so that two saves running on this instance cannot both see the
		/// same software name as missing and insert it twice. Because it is an instance field, it
		/// does not coordinate separate repository instances.
		/// </summary>
		private readonly object _lock = new object();
		/// <summary>
		/// Database helper handed to the firewall code for ExecuteInsert and data adapters; the
		/// other sections use DB.Instance instead.
		/// </summary>
		private readonly IDB _db;
		/// <summary>
		/// Supplies the database-side timestamp used as the firewall scan time.
		/// </summary>
		private readonly IDateTimeService _dateTimeService;

		/// <summary>
		/// Resolves every dependency from DiContainer at construction, so all four interfaces must
		/// be registered before a repository is created.
		/// </summary>
		public MacRepository()
		{
			_macApplicationRepository = DiContainer.GetInstance<IMacApplicationRepository>();
			_softwareUniRepository = DiContainer.GetInstance<ISoftwareUniRepository>();
			_db = DiContainer.GetInstance<IDB>();
			_dateTimeService = DiContainer.GetInstance<IDateTimeService>();
		}

		/// <summary>
		/// Entry point for one Mac asset. A null MacScanResult returns without touching any table,
		/// whereas an empty section inside a non-null result deletes that section's stored rows.
		/// The connection is opened here when it is closed but is never closed, so the caller keeps
		/// ownership of it.
		/// </summary>
		public void SaveMacInfo(ScanningAsset myMac, IDbConnection sqlcon)
		{
			try
			{
				if (myMac.MacScanResult == null)
				{
					return;
				}

				// AssetIdNumeric is the key that every section filters and deletes by.
				var assetId = myMac.AssetIdNumeric;
				// Only the Closed state triggers Open; a connection in any other state is used as
				// it is.
				if (sqlcon.State == ConnectionState.Closed)
				{
					sqlcon.Open();
				}

				// Sections run one after another on the same connection; the overview and memory
				// sections both update columns of tblassets in addition to their own tables.
				SaveHardDisks(myMac, sqlcon, assetId);
				SaveOSInfo(myMac, sqlcon, assetId);
				SaveHwOverview(myMac, sqlcon, assetId);
				SaveApplications(myMac, sqlcon, assetId);

				SaveDiscBurning(myMac, sqlcon, assetId);
				SaveMemory(myMac, sqlcon, assetId);
				SaveModems(myMac, sqlcon, assetId);
				SaveDisplays(myMac, sqlcon, assetId);
				SaveFireWires(myMac, sqlcon, assetId);
				SaveNetworkVolumes(myMac, sqlcon, assetId);
				SaveNetwork(myMac, sqlcon, assetId);
				// With the toggle off, tblMacFirewall and its rule tables are neither updated nor
				// cleared for this asset.
				if (FeatureTogglesProvider.IsFirewallRulesMacScanningEnabled)
				{
					SaveMacFirewall(myMac, sqlcon, assetId);
				}

				SaveLastUsers(myMac, sqlcon, assetId);
			}
			catch (Exception ex)
			{
				// Anything that escapes a section's own handler lands here and is logged at Info
				// and swallowed. Every section after the failing one is then skipped for this
				// scan.
				Logger.Info(myMac, ex);
			}
		}

		#region SaveData
		/// <summary>
		/// Unlike the other sections, an empty or null logon list deletes nothing, so previously
		/// stored logons are kept.
		/// </summary>
		private void SaveLastUsers(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacLastUsers))
			{
				AddLastUsers(myMac, assetId, sqlcon);
			}
		}

		/// <summary>
		/// The sections share one rule: data present means sync the table, and null or empty means
		/// delete all of this asset's rows from it. Here the scanned hard-disk list maps to
		/// tblmacpartitions.
		/// </summary>
		private void SaveHardDisks(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacHardDisks))
			{
				InsertHardDisks(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblmacpartitions", assetId, sqlcon);
			}
		}

		private void SaveNetwork(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacNetworks))
			{
				InsertMacNetwork(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacNetwork", assetId, sqlcon);
			}
		}

		private void SaveNetworkVolumes(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacNetworkVolumes))
			{
				InsertMacNetworkVolumes(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacNetworkVolumes", assetId, sqlcon);
			}
		}

		private void SaveFireWires(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacFireWires))
			{
				InsertMacFireWires(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacFireWires", assetId, sqlcon);
			}
		}

		private void SaveDisplays(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacDisplays))
			{
				InsertMacDisplays(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacDisplays", assetId, sqlcon);
			}
		}

		private void SaveModems(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacModems))
			{
				InsertMacModems(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacModems", assetId, sqlcon);
			}
		}

		/// <summary>
		/// Memory is saved when either the per-module list or the overview's summary string has
		/// content, because InsertMacMemory can fall back to the summary for the asset total. The
		/// second test is evaluated only when the list is empty, and it reads MacHwOverview, so
		/// that object must be non-null in that case.
		/// </summary>
		private void SaveMemory(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacMemories) ||
			    !string.IsNullOrWhiteSpace(myMac.MacScanResult.MacHwOverview.Memory))
			{
				InsertMacMemory(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacMemory", assetId, sqlcon);
			}
		}

		private void SaveDiscBurning(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacDiscBurning))
			{
				InsertMacDiscBurning(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacDiscBurning", assetId, sqlcon);
			}
		}

		/// <summary>
		/// A null firewall removes only the header row in tblMacFirewall; the rule tables are not
		/// cleared here. The connection is cast to SqlConnection, so any other IDbConnection type
		/// throws an InvalidCastException that reaches SaveMacInfo's catch.
		/// </summary>
		private void SaveMacFirewall(IScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (myMac.MacScanResult.MacFirewall != null)
			{
				InsertMacFirewall(myMac, assetId, (SqlConnection)sqlcon, _db, _dateTimeService);
			}
			else
			{
				DeleteFromDb("tblMacFirewall", assetId, sqlcon);
			}
		}

		/// <summary>
		/// Upserts the asset's single firewall header row, syncs its application and service rules
		/// under the header id, then stamps the FIREWALLRULES last-scan date. Any failure inside is
		/// logged and swallowed here.
		/// </summary>
		private void InsertMacFirewall(IScanningAsset myMac, int assetId, SqlConnection sqlcon, IDB db, IDateTimeService dateTimeService)
		{
			const string SCAN_SECTION = "FIREWALLRULES";
			try
			{
				// Read before the null checks so that the same database time stamps the last-scan
				// entry and the timing log.
				var sqlNow = dateTimeService.GetDatabaseDateTime();
				// A missing firewall or a missing asset ID ends the call quietly, with no rows
				// written.
				if (myMac?.MacScanResult?.MacFirewall == null || myMac.AssetID == null)
				{
					return;
				}

				var firewall = myMac.MacScanResult.MacFirewall;
				// Looks up an existing header row. ExecuteScalar yields null when none exists, and
				// the int? cast turns that into "not found".
				var sql = "SELECT TOP(1) MacFirewallId FROM tblMacFirewall WHERE AssetID = @AssetId";
				using SqlCommand macFirewallIdCommand = new SqlCommand(sql, sqlcon);
				macFirewallIdCommand.Parameters.AddWithValue("@AssetId", myMac.AssetID);
				var macFirewallId = (int?)macFirewallIdCommand.ExecuteScalar();
				var macFirewallFound = macFirewallId.HasValue;
				// The insert returns the new identity through OUTPUT INSERTED.MacFirewallId, which
				// db.ExecuteInsert hands back as generatedId.
				sql = macFirewallFound ?
					  "UPDATE tblMacFirewall SET GlobalState = @GlobalState, LoggingEnabled = @LoggingEnabled, StealthEnabled = @StealthEnabled  WHERE AssetID = @AssetId" :
					  "INSERT INTO tblMacFirewall (AssetId, GlobalState, LoggingEnabled, StealthEnabled) OUTPUT INSERTED.MacFirewallId VALUES (@AssetId, @GlobalState, @LoggingEnabled, @StealthEnabled)";
				// The same four parameters serve whichever statement was chosen; the update uses
				// AssetId only in its WHERE clause.
				var parameters = new IDataParameter[]
				{
					new SqlParameter("@AssetId", myMac.AssetID),
					new SqlParameter("@GlobalState", firewall.GlobalState),
					new SqlParameter("@LoggingEnabled", firewall.LoggingEnabled),
					new SqlParameter("@StealthEnabled", firewall.StealthEnabled)
				};

				// After either branch, macFirewallId holds a value, which the rule syncs below
				// rely on.
				if (!macFirewallFound)
				{
					db.ExecuteInsert(sql, out int generatedId, parameters);
					macFirewallId = generatedId;
				}
				else
				{
					using SqlCommand updateCommand = new SqlCommand(sql, sqlcon);
					updateCommand.Parameters.AddRange(parameters);
					updateCommand.ExecuteNonQuery();
				}

				// Rule sync needs the header id, so it must follow the upsert. The table name is
				// also passed as the section label.
				CompareMacApplications(firewall, macFirewallId!.Value, db, sqlcon, "tblApplicationRule", myMac);
				CompareMacServiceRules(firewall, macFirewallId!.Value, db, sqlcon, "tblServiceRule", myMac);
				// Stamped after both rule syncs return. Each sync catches its own errors, so the
				// date is stamped even when a rule sync failed.
				AssetExtensions.UpdateLastScan(myMac, SCAN_SECTION, sqlNow, sqlcon, db);
				Logger.LogSection(LogSection.Scandate, LogLevel.Info, myMac, $"Mac Firewall scanning has completed in {(DateTime.Now.Subtract(sqlNow).TotalSeconds)} seconds");
			}
			catch (Exception exception)
			{
				Logger.Error($"An error occurred when saving application for asset: {assetId}", exception);
			}
		}

		/// <summary>
		/// Syncs tblServiceRule for one firewall. Stored rows for the header id are loaded, scanned
		/// rules are added to a copy with the same schema, and CompareDataSets reconciles the two
		/// by MacFirewallId and Name. UpdateTable then writes the changes through the adapter whose
		/// select command loaded them. An empty scanned list returns at once, so stored service
		/// rules are left untouched rather than removed.
		/// </summary>
		private void CompareMacServiceRules(MacFirewall firewall, int macFirewallId, IDB db, IDbConnection sqlcon, string section, IScanningAsset myMac)
		{
			if (firewall.ServiceRules.Count == 0)
			{
				return;
			}

			try
			{
				using DbDataAdapter adapter = db.NewDbDataAdapter();

				DataTable macServiceRuleInDb = new DataTable();
				DataTable dtNewScanSoftwares = new DataTable();

				try
				{
					adapter.SelectCommand = db.NewDbCommand("SELECT * FROM tblServiceRule WHERE MacFirewallId = @FirewallId", sqlcon);
					db.AddParameterWithValue(adapter.SelectCommand, "@FirewallId", macFirewallId);
					adapter.Fill(macServiceRuleInDb);

					// Clone copies the columns only, so scanned rows get exactly the stored schema
					// and the key columns line up for comparison.
					dtNewScanSoftwares = macServiceRuleInDb.Clone();

					foreach (ServiceRule serviceRule in firewall.ServiceRules)
					{
						DataRow row = dtNewScanSoftwares.NewRow();
						row["Name"] = serviceRule.Name;
						row["State"] = serviceRule.State;
						row["MacFirewallId"] = macFirewallId;
						dtNewScanSoftwares.Rows.Add(row);
					}

					var compareModel = new CompareDataSetsModel
					{
						Section = section,
						RstOriginal = macServiceRuleInDb,
						RstNewScan = dtNewScanSoftwares,
						Table = "tblServiceRule",
						MyScanningAsset = myMac,
						SqlCon = sqlcon,
						KeyColumns = new List<string> { "MacFirewallId","Name" }
					};

					// Must run before UpdateTable, which writes back whatever changes the
					// stored-row table carries after reconciliation.
					DatasetSynchronizer.CompareDataSets(compareModel);
					DataTableUpdater.UpdateTable(adapter, section, macServiceRuleInDb, sqlcon, false, null);
				}
				finally
				{
					macServiceRuleInDb.Dispose();
					dtNewScanSoftwares.Dispose();
				}

				Logger.LogSection(LogSection.Scandate, LogLevel.Info, myMac, "Saving Mac ServiceRules has completed.");
			}
			catch (Exception exception)
			{
				Logger.Error("An error occurred while saving Service rules", exception);
			}
		}

		/// <summary>
		/// Same flow as CompareMacServiceRules, applied to tblApplicationRule and the scanned
		/// application rules. An empty scanned list likewise leaves the stored rules in place.
		/// </summary>
		private void CompareMacApplications(MacFirewall firewall, int macFirewallId, IDB db, IDbConnection sqlcon, string section, IScanningAsset myMac)
		{
			if (firewall.ApplicationRules.Count == 0)
			{
				return;
			}

			try
			{
				using DbDataAdapter adapter = db.NewDbDataAdapter();

				DataTable macApplicationRuleInDb = new DataTable();
				DataTable dtNewScanSoftwares = new DataTable();

				try
				{
					adapter.SelectCommand = db.NewDbCommand("SELECT * FROM tblApplicationRule WHERE MacFirewallId = @FirewallId", sqlcon);
					db.AddParameterWithValue(adapter.SelectCommand, "@FirewallId", macFirewallId);
					adapter.Fill(macApplicationRuleInDb);

					dtNewScanSoftwares = macApplicationRuleInDb.Clone();

					foreach (ApplicationRule appRule in firewall.ApplicationRules)
					{
						DataRow row = dtNewScanSoftwares.NewRow();
						row["Name"] = appRule.Name;
						row["State"] = appRule.State;
						row["MacFirewallId"] = macFirewallId;
						dtNewScanSoftwares.Rows.Add(row);
					}

					var compareModel = new CompareDataSetsModel
					{
						Section = section,
						RstOriginal = macApplicationRuleInDb,
						RstNewScan = dtNewScanSoftwares,
						Table = "tblApplicationRule",
						MyScanningAsset = myMac,
						SqlCon = sqlcon,
						KeyColumns = new List<string> { "MacFirewallId","Name" }
					};

					// Reconciliation must precede the write-back of macApplicationRuleInDb below.
					DatasetSynchronizer.CompareDataSets(compareModel);
					DataTableUpdater.UpdateTable(adapter, section, macApplicationRuleInDb, sqlcon, false, null);
				}
				finally
				{
					macApplicationRuleInDb.Dispose();
					dtNewScanSoftwares.Dispose();
				}

				Logger.LogSection(LogSection.Scandate, LogLevel.Info, myMac, "Saving Mac ApplicationRules has completed.");
			}
			catch (Exception exception)
			{
				Logger.Error("An error occurred while saving application rules", exception);
			}
		}

		/// <summary>
		/// Applications go through InsertApplications and a database context; an empty or null list
		/// deletes the asset's rows from tblMacApplications.
		/// </summary>
		private void SaveApplications(IScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (!IsNullOrEmpty(myMac.MacScanResult.MacApplicationList))
			{
				InsertApplications(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacApplications", assetId, sqlcon);
			}
		}

		/// <summary>
		/// Only null counts as missing for the overview, so an overview object whose fields are all
		/// empty is still written.
		/// </summary>
		private void SaveHwOverview(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (myMac.MacScanResult.MacHwOverview != null)
			{
				InsertMacHwOverview(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacHwOverview", assetId, sqlcon);
			}
		}

		/// <summary>
		/// Same rule as the overview: null deletes the tblMacOSInfo rows, and any object is
		/// written.
		/// </summary>
		private void SaveOSInfo(ScanningAsset myMac, IDbConnection sqlcon, int assetId)
		{
			if (myMac.MacScanResult.MacOSInfo != null)
			{
				InsertMacOsInfo(myMac, assetId, sqlcon);
			}
			else
			{
				DeleteFromDb("tblMacOSInfo", assetId, sqlcon);
			}
		}

		/// <summary>
		/// Removes all of one asset's rows from one table. The name and the id are formatted into
		/// the statement, and every caller passes a fixed table name. A failure is logged at Info
		/// with the table name and not rethrown, so the calling section continues normally.
		/// </summary>
		private void DeleteFromDb(string tableName, int assetId, IDbConnection sqlcon)
		{
			try
			{
				DB.Instance.ExecuteNonQuery(sqlcon, $"Delete from {tableName} where assetID = {assetId}");
			}
			catch (Exception ex)
			{
				Logger.Info(ex, $"Empty table {tableName}");
			}
		}

		/// <summary>
		/// Keeps an append-only history of logons. A scanned entry is inserted only when no stored
		/// row has the same name, compared case-insensitively, and exactly the same logon time;
		/// stored rows are never updated or deleted. For example, with a stored row ("admin",
		/// 09:00), a scanned ("ADMIN", 09:00) is skipped and a scanned ("admin", 10:00) is
		/// inserted.
		/// </summary>
		private static void AddLastUsers(ScanningAsset myMac, int assetId, IDbConnection sqlCon)
		{
			DataTable userLogonFromDb = new DataTable();
			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();

			try
			{
				adapter.SelectCommand = DB.Instance.NewDbCommand(
					"SELECT * FROM tblMacUserLogon WHERE AssetID = @AssetID",
					sqlCon,
					DB.Instance.NewDBParameter("@AssetID", assetId));
				adapter.Fill(userLogonFromDb);

				// Scanned entries are compared only against stored rows, so the same pair
				// appearing twice in one scan is inserted twice.
				var userLogons = myMac.MacScanResult.MacLastUsers.Where(e => !userLogonFromDb.AsEnumerable().Any(row =>
					string.Equals(row.Field<string>("Name"), e.Name, StringComparison.InvariantCultureIgnoreCase) &&
					DateTime.Equals(row.Field<DateTime>("LogonTime"), e.Login))).ToList();

				// One INSERT statement runs per new logon, each with its own parameters.
				foreach (MacLastUser macLastUser in userLogons)
				{
					DB.Instance.ExecuteNonQuery(sqlCon,
						"INSERT tblMacUserLogon (AssetID, Name, LogonTime, IpAddress) VALUES (@AssetID, @Name, @LogonTime, @IpAddress)",
						DB.Instance.NewDBParameter("@AssetID", assetId),
						DB.Instance.NewDBParameter("@Name", macLastUser.Name),
						DB.Instance.NewDBParameter("@LogonTime", macLastUser.Login),
						DB.Instance.NewDBParameter("@IpAddress", macLastUser.IpAddress));
				}
			}
			catch(Exception ex)
			{
				// Errors are logged and swallowed; the loaded table is still disposed below.
				Logger.Info(myMac, ex);
			}

			userLogonFromDb.Dispose();
		}

		/// <summary>
		/// Syncs tblMacNetwork with one row per scanned interface, matched by AssetID and Mac
		/// address. Addresses, masks and prefixes are stored as comma-joined lists.
		/// </summary>
		private void InsertMacNetwork(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			const string section = "MAC";
			DataRow row;
			CompareDataSetsModel ctm;
			var networkInventoryInDb = new DataTable();
			var networkInventoryNewScan = new DataTable();

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();
			try
			{
				adapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacNetwork where AssetID = " + assetId, sqlcon);
				adapter.Fill(networkInventoryInDb);
				// Set before Clone so that the copied schema also lets new-scan rows leave
				// lastchanged empty; otherwise adding those rows would fail the not-null
				// constraint.
				networkInventoryInDb.Columns["lastchanged"].AllowDBNull = true;

				networkInventoryNewScan = networkInventoryInDb.Clone();

				foreach (MacNetwork macNetwork in myMac.MacScanResult.MacNetworks)
				{
					row = networkInventoryNewScan.NewRow();
					// Gateway collects the IPv4 router, then the IPv6 router, each followed by a
					// comma, and the trailing comma is trimmed. Routers "r4" and "r6" give
					// "r4,r6", only "r4" gives "r4", and no router gives an empty string.
					string gateway = "";
					row["AssetID"] = assetId;
					row["Name"] = macNetwork.Name;
					row["ServiceOrder"] = Convert.ToInt32(macNetwork.ServiceOrder);
					row["Hardware"] = macNetwork.Hardware;
					row["BSDDeviceName"] = macNetwork.BSDDeviceName;
					row["Type"] = macNetwork.Type;
					// Without an Ethernet section, the Mac column stays DBNull, and Mac is one of
					// the two key columns used below.
					if (macNetwork.Ethernet != null)
					{
						row["Mac"] = macNetwork.Ethernet.MacAddress;
					}
					if (macNetwork.IPv4 != null)
					{
						row["Ipv4"] = string.Join(",", macNetwork.IPv4.Addresses);
						row["Ipv4Mask"] = string.Join(",", macNetwork.IPv4.SubnetMasks);
						if (!string.IsNullOrWhiteSpace(macNetwork.IPv4.Router))
						{
							gateway += macNetwork.IPv4.Router + ",";
						}
					}
					if (macNetwork.IPv6 != null)
					{
						row["Ipv6"] = string.Join(",", macNetwork.IPv6.Addresses);
						row["Ipv6Prefix"] = string.Join(",", macNetwork.IPv6.SubnetMasks);
						if (!string.IsNullOrWhiteSpace(macNetwork.IPv6.Router))
						{
							gateway += macNetwork.IPv6.Router + ",";
						}
					}
					row["Gateway"] = gateway.TrimEnd(',');
					networkInventoryNewScan.Rows.Add(row);
				}

				ctm = new CompareDataSetsModel();
				ctm.Section = section;
				ctm.RstOriginal = networkInventoryInDb;
				ctm.RstNewScan = networkInventoryNewScan;
				ctm.Table = "tblMacNetwork";
				ctm.MyScanningAsset = myMac;
				ctm.SqlCon = sqlcon;
				ctm.KeyColumns = new List<string> { "AssetID", "Mac" };
				DatasetSynchronizer.CompareDataSets(ctm);

				// Writes back the reconciled stored-row table, so it must follow CompareDataSets.
				DataTableUpdater.UpdateTable(adapter, "MACNETWORK", networkInventoryInDb, sqlcon, false, null);


			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}
			networkInventoryInDb.Dispose();
			networkInventoryNewScan.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// Syncs tblMacNetworkVolumes with one row per mounted network volume, matched by AssetID
		/// and volume Name. AutoMounted is normalized by AutoMountedValue.
		/// </summary>
		private void InsertMacNetworkVolumes(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			const string section = "MAC";
			CompareDataSetsModel ctm;
			DataRow row;
			DataTable networkVolumeInDb;
			DataTable networkVolumeNewScan;

			networkVolumeInDb = new DataTable();
			networkVolumeNewScan = new DataTable();

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();
			try
			{
				adapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacNetworkVolumes where AssetID = " + assetId, sqlcon);
				adapter.Fill(networkVolumeInDb);
				networkVolumeInDb.Columns["lastchanged"].AllowDBNull = true;

				networkVolumeNewScan = networkVolumeInDb.Clone();

				foreach (MacNetworkVolume networkVolume in myMac.MacScanResult.MacNetworkVolumes)
				{
					row = networkVolumeNewScan.NewRow();
					row["AssetID"] = assetId;
					row["Name"] = networkVolume.Name;
					row["AutoMounted"] = AutoMountedValue(networkVolume);
					row["MountedFrom"] = networkVolume.mntfromname;
					row["MountPoint"] = networkVolume.Fsmtnonname;
					row["Type"] = networkVolume.Fstypename;
					networkVolumeNewScan.Rows.Add(row);
				}

				ctm = new CompareDataSetsModel();
				ctm.Section = section;
				ctm.RstOriginal = networkVolumeInDb;
				ctm.RstNewScan = networkVolumeNewScan;
				ctm.Table = "tblMacNetworkVolumes";
				ctm.MyScanningAsset = myMac;
				ctm.SqlCon = sqlcon;
				ctm.KeyColumns = new List<string> { "AssetID", "Name" };
				DatasetSynchronizer.CompareDataSets(ctm);

				DataTableUpdater.UpdateTable(adapter, "MACNETWORKVOLUMES", networkVolumeInDb, sqlcon, false, null);

			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}
			networkVolumeInDb.Dispose();
			networkVolumeNewScan.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// Turns the scanner's yes/no text into the strings "true" or "false", matching
		/// case-insensitively; for example, "Yes" gives "true". Null or any other text gives
		/// DBNull.
		/// </summary>
		private object AutoMountedValue(MacNetworkVolume volume)
		{
			if (volume.AutoMounted == null)
			{
				return DBNull.Value;
			}
			else if (volume.AutoMounted.ToLowerInvariant() == "yes")
			{
				return "true";
			}
			else if (volume.AutoMounted.ToLower() == "no")
			{
				return "false";
			}

			return DBNull.Value;
		}

		/// <summary>
		/// Same load, build, sync and write flow for FireWire devices, but reconciled with
		/// SyncTableRows, which takes no key-column list, instead of CompareDataSets.
		/// </summary>
		private void InsertMacFireWires(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			DataTable fireWireInDb;
			DataTable fireWireNewScan;

			fireWireInDb = new DataTable();
			fireWireNewScan = new DataTable();

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();
			try
			{
				var sqlInstance = DB.Instance;
				var sqlQuery = "select * from tblMacFireWires where AssetID = " + assetId;
				var sqlConnection = sqlInstance.NewDbCommand(sqlQuery, sqlcon);

				adapter.SelectCommand = sqlConnection;

				var originalFireWireTable = adapter.Fill(fireWireInDb);

				fireWireInDb.Columns["lastchanged"].AllowDBNull = true;

				fireWireNewScan = fireWireInDb.Clone();

				foreach (var macFireWire in myMac.MacScanResult.MacFireWires)
				{
					var row = fireWireNewScan.NewRow();
					row["AssetID"] = assetId;
					row["Name"] = macFireWire.Name;
					row["MaxSpeed"] = macFireWire.MaxSpeed;
					fireWireNewScan.Rows.Add(row);
				}

				DatasetSynchronizer.SyncTableRows("MAC", fireWireInDb, fireWireNewScan, "tblMacFireWires", myMac, sqlcon);

				DataTableUpdater.UpdateTable(adapter, "MACFIREWIRES", fireWireInDb, sqlcon, false, null);
			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}

			fireWireInDb.Dispose();
			fireWireNewScan.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// Flattens display groups: every MacDisplay inside a group becomes one row carrying the
		/// group's Name, and rows are matched by AssetID and Name.
		/// </summary>
		private void InsertMacDisplays(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			const string section = "MAC";
			CompareDataSetsModel ctm;
			DataRow row;
			DataTable displayFromDb;
			DataTable displayNewScan;

			displayFromDb = new DataTable();
			displayNewScan = new DataTable();

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();
			try
			{
				var sqlInstance = DB.Instance;
				var sqlQuery = "select * from tblMacDisplays where AssetID = " + assetId;
				var sqlConnection = sqlInstance.NewDbCommand(sqlQuery, sqlcon);

				adapter.SelectCommand = sqlConnection;

				var originalDisplaysTable = adapter.Fill(displayFromDb);

				displayFromDb.Columns["lastchanged"].AllowDBNull = true;

				displayNewScan = displayFromDb.Clone();

				foreach (MacDisplayDataType display in myMac.MacScanResult.MacDisplays)
				{
					string name = display.Name;
					foreach (MacDisplay macDisplay in display.displays)
					{
						row = displayNewScan.NewRow();
						row["AssetID"] = assetId;
						row["Name"] = name;
						row["DeviceType"] = macDisplay.DeviceType;
						row["DisplayType"] = macDisplay.DisplayType;
						// Yes/no flags go through BooleanStringValue; Mirror, CoreImage and
						// QuartzExtreme are stored as scanned.
						row["BuiltIn"] = BooleanStringValue(macDisplay.BuiltIn);
						row["Depth"] = macDisplay.Depth;
						row["Main"] = BooleanStringValue(macDisplay.Main);
						row["Mirror"] = macDisplay.Mirror;
						row["Online"] = BooleanStringValue(macDisplay.Online);
						row["Resolution"] = macDisplay.Resolution;
						row["CoreImage"] = macDisplay.CoreImage;
						row["QuartzExtreme"] = macDisplay.QuartzExtreme;
						displayNewScan.Rows.Add(row);
					}
				}

				ctm = new CompareDataSetsModel();
				ctm.Section = section;
				ctm.RstOriginal = displayFromDb;
				ctm.RstNewScan = displayNewScan;
				ctm.Table = "tblMacDisplays";
				ctm.MyScanningAsset = myMac;
				ctm.SqlCon = sqlcon;
				ctm.KeyColumns = new List<string> { "AssetID", "Name" };
				DatasetSynchronizer.CompareDataSets(ctm);

				DataTableUpdater.UpdateTable(adapter, "MACDISPLAYS", displayFromDb, sqlcon, false, null);
			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}
			displayFromDb.Dispose();
			displayNewScan.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// Same yes/no mapping as AutoMountedValue: "no" in any case gives "false", "YES" gives
		/// "true", and null or other text gives DBNull.
		/// </summary>
		private object BooleanStringValue(string text)
		{
			if (text == null)
			{
				return DBNull.Value;
			}
			else if (text.ToLowerInvariant() == "yes")
			{
				return "true";
			}
			else if (text.ToLower() == "no")
			{
				return "false";
			}

			return DBNull.Value;
		}

		/// <summary>
		/// Modems get one row per modem, synced with SyncTableRows; no column value is converted.
		/// </summary>
		private void InsertMacModems(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			DataRow row;
			DataTable modemFromDb;
			DataTable modemNewScan;

			modemFromDb = new DataTable();
			modemNewScan = new DataTable();

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();
			try
			{
				var sqlInstance = DB.Instance;
				var sqlQuery = "select * from tblMacModems where AssetID = " + assetId;
				var sqlConnection = sqlInstance.NewDbCommand(sqlQuery, sqlcon);

				adapter.SelectCommand = sqlConnection;

				var originalModemsTable = adapter.Fill(modemFromDb);

				modemFromDb.Columns["lastchanged"].AllowDBNull = true;

				modemNewScan = modemFromDb.Clone();

				foreach (var macModem in myMac.MacScanResult.MacModems)
				{
					row = modemNewScan.NewRow();
					row["AssetID"] = assetId;
					row["Model"] = macModem.Model;
					row["InterfaceType"] = macModem.InterfaceType;
					row["Modulation"] = macModem.Modulation;
					row["HwVersion"] = macModem.HwVersion;
					row["DriverInfo"] = macModem.DriverInfo;
					row["CountryInfo"] = macModem.CountryInfo;
					modemNewScan.Rows.Add(row);
				}

				DatasetSynchronizer.SyncTableRows("MAC", modemFromDb, modemNewScan, "tblMacModems", myMac, sqlcon);

				DataTableUpdater.UpdateTable(adapter, "MACMODEMS", modemFromDb, sqlcon, false, null);
			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}

			modemFromDb.Dispose();
			modemNewScan.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// Syncs tblMacMemory with one row per module, then derives the asset's total memory and
		/// writes it to tblassets in megabytes. Sizes are summed in the unit ConvertToSize returns,
		/// where "MB" scales by 1024, so the sum divided by 1024 is megabytes. For example, two
		/// modules of "8 GB" give 8388608 each, 16777216 in total, and 16384 is stored.
		/// </summary>
		private void InsertMacMemory(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			DataRow row;
			DataTable memoryFromDb;
			DataTable memoryNewScan;
			long totalValue = 0;

			memoryFromDb = new DataTable();
			memoryNewScan = new DataTable();

			var sizeValues = new StringBuilder();

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();
			try
			{
				var sqlInstance = DB.Instance;
				var sqlQuery = "select * from tblMacMemory where AssetID = " + assetId;
				var sqlConnection = sqlInstance.NewDbCommand(sqlQuery, sqlcon);

				adapter.SelectCommand = sqlConnection;

				var originalModemsTable = adapter.Fill(memoryFromDb);

				memoryFromDb.Columns["lastchanged"].AllowDBNull = true;

				memoryNewScan = memoryFromDb.Clone();

				foreach (MacMemory macMemory in myMac.MacScanResult.MacMemories)
				{
					row = memoryNewScan.NewRow();
					row["AssetID"] = assetId;
					row["Name"] = macMemory.Name;
					row["Size"] = macMemory.Size;
					// Each size is followed by "/", so "8 GB/8 GB/" splits into two sizes and a
					// trailing empty entry.
					sizeValues.Append(macMemory.Size + "/");
					row["Speed"] = macMemory.Speed;
					row["Type"] = macMemory.Type;
					row["Status"] = macMemory.Status;
					memoryNewScan.Rows.Add(row);
				}

				DatasetSynchronizer.SyncTableRows("MAC", memoryFromDb, memoryNewScan, "tblMacMemory", myMac, sqlcon);

				DataTableUpdater.UpdateTable(adapter, "MACMEMORY", memoryFromDb, sqlcon, false, null);

				var sizeList = new List<string>(sizeValues.ToString().Split('/'));
				// List.Remove drops only the first empty entry. Any other empty entries, such as
				// one produced by a null Size, fail to parse in ConvertToSize and are skipped.
				sizeList.Remove("");

				// The overview's Memory string is used only when the scan listed no module sizes
				// at all. If sizes were listed but none parsed, the total stays 0.
				if (sizeList.Count > 0)
				{
					foreach (string value in sizeList)
					{
						long? number = ConvertToSize(value);
						if (number != null)
						{
							totalValue += (long)number;
						}
					}
				}
				else
				{
					totalValue = ConvertToSize(myMac.MacScanResult.MacHwOverview.Memory) ?? 0;
				}

				// A total of 0 leaves tblassets.memory as it was.
				if (totalValue > 0)
				{
					DB.Instance.ExecuteNonQuery(sqlcon,
						"update tblassets set memory = @memory where assetid = @assetid",
						DB.Instance.NewDBParameter("@memory", (double)totalValue / 1024),
						DB.Instance.NewDBParameter("@assetid", assetId));
				}
			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}

			memoryFromDb.Dispose();
			memoryNewScan.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// Parses "&lt;whole number&gt; &lt;unit&gt;" split on a single space. MB, GB and TB scale
		/// by 1024 once, twice and three times, and any other unit returns the number unchanged.
		/// "512 MB" gives 524288, and "1.5 GB" gives null because the number part is not a whole
		/// number. A value with no space after a parsable number throws, which InsertMacMemory's
		/// catch absorbs.
		/// </summary>
		private long? ConvertToSize(string value)
		{
			string[] split = value.Split(' ');

			long number;
			if (!long.TryParse(split[0], out number))
			{
				return null;
			}

			switch (split[1])
			{
				case "MB":
					number = number * 1024;
					break;
				case "GB":
					number = number * 1024 * 1024;
					break;
				case "TB":
					number = number * 1024 * 1024 * 1024;
					break;
			}

			return number;
		}

		/// <summary>
		/// Disc burners get one row per drive, synced with SyncTableRows; yes/no fields are mapped
		/// by AsBooleanValue and AsReadDvd.
		/// </summary>
		private void InsertMacDiscBurning(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			DataRow row;
			DataTable discBurningFromDb = new DataTable();
			DataTable discBurningNewScan = new DataTable();

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();
			try
			{
				var sqlInstance = DB.Instance;
				var sqlQuery = "select * from tblMacDiscBurning where AssetID = " + assetId;
				var sqlConnection = sqlInstance.NewDbCommand(sqlQuery, sqlcon);

				adapter.SelectCommand = sqlConnection;

				var originalDiscBurningTable = adapter.Fill(discBurningFromDb);

				discBurningFromDb.Columns["lastchanged"].AllowDBNull = true;

				discBurningNewScan = discBurningFromDb.Clone();

				foreach (MacDiscBurning discBurning in myMac.MacScanResult.MacDiscBurning)
				{
					row = discBurningNewScan.NewRow();
					row["AssetID"] = assetId;
					row["Name"] = discBurning.Name;
					row["Firmware"] = discBurning.Firmware;
					row["Interconnect"] = discBurning.Interconnect;
					row["BurnSupport"] = discBurning.BurnSupport;
					row["BurnUnderrunProtection"] = AsBooleanValue(discBurning);
					row["Cache"] = discBurning.Cache;
					row["CDWrite"] = discBurning.CDWrite;
					row["DVDWrite"] = discBurning.DVDWrite;
					// Media is kept to its first 256 characters, so a 300-character list is stored
					// as its first 256.
					row["Media"] = (discBurning.Media.Length > 256) ? discBurning.Media.Substring(0, 256) : discBurning.Media;
					row["ReadDVD"] = AsReadDvd(discBurning);
					row["WriteStrategies"] = discBurning.WriteStrategies;
					discBurningNewScan.Rows.Add(row);
				}

				DatasetSynchronizer.SyncTableRows("MAC", discBurningFromDb, discBurningNewScan, "tblMacDiscBurning", myMac, sqlcon);

				DataTableUpdater.UpdateTable(adapter, "MACDISCBURNING", discBurningFromDb, sqlcon, false, null);
			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}

			discBurningFromDb.Dispose();
			discBurningNewScan.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// Same yes/no mapping as BooleanStringValue, applied to ReadDVD.
		/// </summary>
		private object AsReadDvd(MacDiscBurning macDiscBurning)
		{
			if (macDiscBurning.ReadDVD == null)
			{
				return DBNull.Value;
			}
			else if (macDiscBurning.ReadDVD.ToLowerInvariant() == "yes")
			{
				return "true";
			}
			else if (macDiscBurning.ReadDVD.ToLower() == "no")
			{
				return "false";
			}

			return DBNull.Value;
		}

		/// <summary>
		/// Same yes/no mapping, applied to BurnUnderrunProt; it is static because it uses no
		/// instance state.
		/// </summary>
		private static object AsBooleanValue(MacDiscBurning macDiscBurning)
		{
			if (macDiscBurning.BurnUnderrunProt == null)
			{
				return DBNull.Value;
			}
			else if (macDiscBurning.BurnUnderrunProt.ToLowerInvariant() == "yes")
			{
				return "true";
			}
			else if (macDiscBurning.BurnUnderrunProt.ToLower() == "no")
			{
				return "false";
			}

			return DBNull.Value;
		}

		/// <summary>
		/// Runs the applications section in one database context over the shared connection.
		/// Catalog entries must be inserted first, because InsertAndUpdateMacApplications reloads
		/// the catalog and skips any application whose entry it cannot find.
		/// </summary>
		private void InsertApplications(IScanningAsset myMac, int assetId, IDbConnection sqlCon)
		{
			try
			{
				using (IDbContext context = new DbContextFactory().Create(sqlCon))
				{
					foreach (MacApplication application in myMac.MacScanResult.MacApplicationList.Where(a => a.SoftwareUni != null))
					{
						// Every application with a software uni is stamped as Mac here, so the
						// OS-type filters in the two steps below never skip one on OS type; only a
						// blank or missing name can.
						application.SoftwareUni.OSType = (int)OsType.Mac;
					}

					// Applications that are equal under MacApplicationComparer collapse into one
					// entry before either step runs.
					var applicationsFound = myMac.MacScanResult.MacApplicationList.ToHashSet(new MacApplicationComparer());
					InsertSoftwareUnis(applicationsFound, context);
					InsertAndUpdateMacApplications(applicationsFound, assetId, context);
				}
			}
			catch (Exception exception)
			{
				Logger.Error($"An error occurred when saving application for asset: {assetId}", exception);
			}
		}

		/// <summary>
		/// Works out three sets against the asset's stored applications. Scanned applications that
		/// match a stored one are merged into it and updated, unmatched ones are inserted, and
		/// stored ones with no match in the scan are deleted. The delete runs first, then the
		/// insert, then the update.
		/// </summary>
		private void InsertAndUpdateMacApplications(HashSet<MacApplication> applicationsFound, int assetId, IDbContext context)
		{
			var sqlNow = DateTimeServiceHelper.GetDatabaseDateTime();
			var macApplicationComparer = new MacApplicationComparer();
			// Reloaded here so that entries added by InsertSoftwareUnis in the same context are
			// found.
			var macSoftwareUnisFound = _softwareUniRepository.GetSoftwareUnisByOsType(OsType.Mac, context)
															 .ToHashSet(new SoftwareUniComparer());
			HashSet<MacApplication> macApplicationsInDb = _macApplicationRepository
				.GetByAssetIdWithSoftwareUnis(assetId, context)
				.ToHashSet(macApplicationComparer);
			var macApplicationsToInsert = new List<MacApplication>();
			var macApplicationsToUpdate = new List<MacApplication>();
			foreach (var scannedMacApplication in applicationsFound)
			{
				// && binds tighter than ||, so an application is skipped when its name is blank or
				// missing, or when its OS type is set to something other than None or Mac.
				if (string.IsNullOrWhiteSpace(scannedMacApplication?.SoftwareUni?.SoftwareName)
					|| scannedMacApplication?.SoftwareUni?.OSType != (int)OsType.None
					&& scannedMacApplication?.SoftwareUni?.OSType != (int)OsType.Mac)
				{
					continue;
				}

				// Probe object for the catalog lookup, carrying only the name and the Mac OS type.
				var foundedMacSoftwareUni = new SoftwareUni
				{
					SoftwareName = scannedMacApplication.SoftwareUni.SoftwareName,
					OSType = (int)OsType.Mac
				};

				macSoftwareUnisFound.TryGetValue(foundedMacSoftwareUni, out SoftwareUni softwareUni);

				// An application whose catalog entry is still missing is skipped entirely. Because
				// the delete below checks the full scanned set, a stored row matching that
				// application is kept rather than deleted.
				if (softwareUni == null)
					continue;

				scannedMacApplication.SoftwareUni = softwareUni;
				scannedMacApplication.SoftwareUniId = softwareUni.Id;
				scannedMacApplication.AssetId = assetId;
				scannedMacApplication.LastChanged = sqlNow;
				// Matching uses MacApplicationComparer, the same comparer that built
				// macApplicationsInDb.
				macApplicationsInDb.TryGetValue(scannedMacApplication, out MacApplication macApplicationInDb);
				if (macApplicationInDb != null)
				{
					MacApplication updateApplicationsInDb = UpdateExistingApplicationInDb(macApplicationInDb, scannedMacApplication);
					macApplicationsToUpdate.Add(updateApplicationsInDb);
				}
				else
				{
					macApplicationsToInsert.Add(scannedMacApplication);
				}
			}

			// Built from applicationsFound, the whole deduplicated scan, not only the applications
			// that passed the filters above.
			IEnumerable<MacApplication> macApplicationsToDelete = macApplicationsInDb
																  .Where(app => !applicationsFound.Contains(app, macApplicationComparer));
			_macApplicationRepository.BulkDeleteAndSave(macApplicationsToDelete, context);
			_macApplicationRepository.BulkInsertAndSave(macApplicationsToInsert, context);
			_macApplicationRepository.BulkUpdateAndSave(macApplicationsToUpdate, context);
		}

		/// <summary>
		/// Merges a scanned application into its stored row. Scanned strings replace stored ones
		/// only when non-empty, and nullable fields only when non-null; for example, a scanned
		/// Version of "" keeps a stored "2.1". SoftwareUniId and LastChanged always take the
		/// scanned values. Returns the stored instance, which is the object that gets updated.
		/// </summary>
		private MacApplication UpdateExistingApplicationInDb(MacApplication inDb, MacApplication macApplication)
		{
			inDb.SoftwareUniId = macApplication.SoftwareUniId;
			inDb.Version = string.IsNullOrEmpty(macApplication.Version) ? inDb.Version : macApplication.Version;
			inDb.Description = string.IsNullOrEmpty(macApplication.Description) ? inDb.Description : macApplication.Description;
			inDb.Path = string.IsNullOrEmpty(macApplication.Path) ? inDb.Path : macApplication.Path;
			inDb.InstallDate = macApplication.InstallDate ?? inDb.InstallDate;
			inDb.CatalogSoftwareId = macApplication.CatalogSoftwareId ?? inDb.CatalogSoftwareId;
			inDb.Has64BitIntelCode = macApplication.Has64BitIntelCode ?? inDb.Has64BitIntelCode;
			inDb.LastChanged = macApplication.LastChanged;
			inDb.RuntimeEnvironment = string.IsNullOrEmpty(macApplication.RuntimeEnvironment) ? inDb.RuntimeEnvironment : macApplication.RuntimeEnvironment;
			return inDb;
		}

		/// <summary>
		/// Adds catalog entries, in one bulk insert, for software names the asset reports but the
		/// Mac catalog lacks. New entries get Added set to the database time, Approved set to 0 and
		/// the Mac OS type, and copy the publisher and application id from the scanned entry.
		/// </summary>
		private void InsertSoftwareUnis(HashSet<MacApplication> applications, IDbContext context)
		{
			lock(_lock)
			{
				var sqlNow = DateTimeServiceHelper.GetDatabaseDateTime();
				var comparer = new SoftwareUniComparer();
				List<SoftwareUni> softwareListInInventory = new List<SoftwareUni>();
				HashSet<SoftwareUni> macSoftwareUnis = _softwareUniRepository
					.GetSoftwareUnisByOsType(OsType.Mac, context)
					.ToHashSet(comparer);
				// Applications without a software uni yield null here and are dropped by the name
				// check.
				foreach(var app in applications.Select(ba => ba.SoftwareUni))
				{
					if(string.IsNullOrWhiteSpace(app?.SoftwareName)
					   || app?.OSType != (int)OsType.None
					   && app?.OSType != (int)OsType.Mac)
					{
						continue;
					}

					macSoftwareUnis.TryGetValue(new SoftwareUni
					{
						SoftwareName = app.SoftwareName,
						OSType = (int)OsType.Mac
					}, out SoftwareUni item);
					if(item == null)
					{
						item = new SoftwareUni
						{
							Added = sqlNow,
							Approved = 0,
							OSType = (int)OsType.Mac,
							SoftwareName = app.SoftwareName,
							SoftwarePublisher = app.SoftwarePublisher,
							ApplicationId = app.ApplicationId
						};
						// Each name is queued once per call: the new entry also goes into
						// macSoftwareUnis, so a later application with the same name finds it in
						// the lookup above.
						if(!softwareListInInventory.Contains(item, comparer))
						{
							softwareListInInventory.Add(item);
							macSoftwareUnis.Add(item);
						}
					}
				}

				_softwareUniRepository.BulkInsertAndSave(softwareListInInventory, context);
			}
		}

		/// <summary>
		/// Writes the single hardware overview row for the asset, then builds a processor
		/// description and stores it in tblassets.Processor.
		/// </summary>
		private void InsertMacHwOverview(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			DataRow row;
			DataTable hwOverviewInDb;
			DataTable hwOverviewNewScan;

			hwOverviewInDb = new DataTable();
			hwOverviewNewScan = new DataTable();
			const string section = "MAC";

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();

			try
			{
				var sqlInstance = DB.Instance;
				var sqlQuery = "select * from tblMacHwOverview where AssetID = " + assetId;
				var sqlConnection = sqlInstance.NewDbCommand(sqlQuery, sqlcon);

				adapter.SelectCommand = sqlConnection;

				var originalHwOverviewTable = adapter.Fill(hwOverviewInDb);

				hwOverviewInDb.Columns["lastchanged"].AllowDBNull = true;

				hwOverviewNewScan = hwOverviewInDb.Clone();
				row = hwOverviewNewScan.NewRow();

				row["AssetID"] = assetId;
				row["MachineName"] = myMac.MacScanResult.MacHwOverview.MachineName;
				row["MachineModel"] = myMac.MacScanResult.MacHwOverview.MachineModel;
				row["CPUType"] = myMac.MacScanResult.MacHwOverview.CPUType;
				// A non-numeric CPU count leaves NrOfCPUs as DBNull instead of failing the row.
				if (int.TryParse(myMac.MacScanResult.MacHwOverview.NrOfCPUs, out int val))
				{
					row["NrOfCPUs"] = val;
				}
				row["CPUSpeed"] = myMac.MacScanResult.MacHwOverview.CPUSpeed;
				row["L2CachePerCPU"] = myMac.MacScanResult.MacHwOverview.L2CachePerCPU;
				row["Memory"] = myMac.MacScanResult.MacHwOverview.Memory;
				row["BusSpeed"] = myMac.MacScanResult.MacHwOverview.BusSpeed;
				row["BootROMVersion"] = myMac.MacScanResult.MacHwOverview.BootROMVersion;
				row["SerialNumber"] = myMac.MacScanResult.MacHwOverview.SerialNumber;
				// A Packages value that cannot be converted is logged and the column is left
				// unset, so the rest of the row is still saved.
				try
				{
					row["Packages"] = myMac.MacScanResult.MacHwOverview.Packages == null ? DBNull.Value : (object)Convert.ToInt32(myMac.MacScanResult.MacHwOverview.Packages);
				}
				catch (Exception e)
				{
					Logger.LogSection(LogSection.GenericScanning, LogLevel.Info, "Could not convert Packages to int: " + e.Message);
				}
				row["PlatformUUID"] = myMac.MacScanResult.MacHwOverview.PlatformUUID;
				row["SMCVersionSystem"] = myMac.MacScanResult.MacHwOverview.SMCVersionSystem;

				hwOverviewNewScan.Rows.Add(row);

				DatasetSynchronizer.SyncTableRows(section, hwOverviewInDb, hwOverviewNewScan, "tblMacHwOverview", myMac, sqlcon);

				DataTableUpdater.UpdateTable(adapter, "MACHWOVERVIEW", hwOverviewInDb, sqlcon, false, null);

				// Builds the processor text. A blank CPUType falls back to CPUSpeed alone, and a
				// CPUType that already contains '@' or contains "M1" is used as it is. Otherwise
				// CPUSpeed is appended; for example, "Quad-Core" and "2.6 GHz" give "Quad-Core @
				// 2.6 GHz".
				string processor;
				var cpuType = myMac.MacScanResult.MacHwOverview.CPUType;
				if (string.IsNullOrWhiteSpace(cpuType))
				{
					processor = myMac.MacScanResult.MacHwOverview.CPUSpeed;
				}
				else if (cpuType.Contains('@'))
				{
					processor = cpuType;
				}
				else if (cpuType.Contains("M1"))
				{
					processor = cpuType;
				}
				else
				{
					processor = cpuType + " @ " + myMac.MacScanResult.MacHwOverview.CPUSpeed;
				}

				// Reached only when the overview table write succeeded, since any earlier
				// exception jumps to the catch below.
				sqlInstance.ExecuteNonQuery(
					sqlcon,
					"update tblassets set Processor = @Processor where assetid = @assetid",
					sqlInstance.NewDBParameter("@Processor", processor),
					sqlInstance.NewDBParameter("@assetid", assetId));
			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}

			hwOverviewInDb.Dispose();
			hwOverviewNewScan.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// Partitions get one row per scanned disk entry, matched to stored rows by AssetID and
		/// MountedOn.
		/// </summary>
		private void InsertHardDisks(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			DataRow row;
			CompareDataSetsModel ctm;
			var diskPartitionFromDb = new DataTable();
			var diskPartitionNewScan = new DataTable();

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();
			try
			{
				adapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblmacpartitions where AssetID = " + assetId, sqlcon);
				adapter.Fill(diskPartitionFromDb);
				diskPartitionFromDb.Columns["lastchanged"].AllowDBNull = true;

				diskPartitionNewScan = diskPartitionFromDb.Clone();

				foreach (MacHardDisk macHarddisk in myMac.MacScanResult.MacHardDisks)
				{
					row = diskPartitionNewScan.NewRow();

					row["assetid"] = myMac.AssetID;
					row["filesystem"] = macHarddisk.Filesystem;
					row["size"] = macHarddisk.Size;
					row["used"] = macHarddisk.Used;
					row["available"] = macHarddisk.Available;
					row["percentage"] = macHarddisk.Percentage;
					row["mountedon"] = macHarddisk.MountedOn;

					diskPartitionNewScan.Rows.Add(row);
				}

				ctm = new CompareDataSetsModel();
				ctm.Section = "MAC";
				ctm.RstNewScan = diskPartitionNewScan;
				ctm.RstOriginal = diskPartitionFromDb;
				ctm.Table = "tblmacpartitions";
				ctm.MyScanningAsset = myMac;
				ctm.SqlCon = sqlcon;
				ctm.KeyColumns = new List<string> { "AssetID", "MountedOn" };

				DatasetSynchronizer.CompareDataSets(ctm);

				DataTableUpdater.UpdateTable(adapter, "MACharddisks", diskPartitionFromDb, sqlcon, false, null);
			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}
			diskPartitionFromDb.Dispose();
			diskPartitionNewScan.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// Writes the single OS info row for the asset through CompareDataSets, with key columns
		/// AssetID and DeviceID.
		/// </summary>
		private void InsertMacOsInfo(ScanningAsset myMac, int assetId, IDbConnection sqlcon)
		{
			DataRow row;
			CompareDataSetsModel ctm;

			DataTable osInfoInDb = new DataTable();
			// Starts as null because Clone may never run if loading fails, which is why the
			// disposal below uses the null-conditional call.
			DataTable osInfoNewScan = null;

			using DbDataAdapter adapter = DB.Instance.NewDbDataAdapter();
			try
			{
				adapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacOSInfo where AssetID = " + assetId, sqlcon);
				adapter.Fill(osInfoInDb);
				osInfoInDb.Columns["lastchanged"].AllowDBNull = true;

				osInfoNewScan = osInfoInDb.Clone();

				row = osInfoNewScan.NewRow();
				row["AssetID"] = assetId;
				row["SystemVersion"] = myMac.MacScanResult.MacOSInfo.SystemVersion;
				row["KernelVersion"] = myMac.MacScanResult.MacOSInfo.KernelVersion;
				row["BootVolume"] = myMac.MacScanResult.MacOSInfo.BootVolume;
				row["BootMode"] = myMac.MacScanResult.MacOSInfo.BootMode;
				row["ComputerName"] = myMac.MacScanResult.MacOSInfo.ComputerName;
				row["UserName"] = myMac.MacScanResult.MacOSInfo.UserName;
				row["SecureVirtualMemory"] = myMac.MacScanResult.MacOSInfo.SecureVirtualMemory;
				row["SixtyFourBitKernelAndExts"] = myMac.MacScanResult.MacOSInfo.SixtyFourBitKernelAndExts;

				osInfoNewScan.Rows.Add(row);

				ctm = new CompareDataSetsModel();
				ctm.Section = "MAC";
				ctm.RstNewScan = osInfoNewScan;
				ctm.RstOriginal = osInfoInDb;
				ctm.Table = "tblMacOSInfo";
				ctm.MyScanningAsset = myMac;
				ctm.SqlCon = sqlcon;
				ctm.KeyColumns = new List<string> { "AssetID", "DeviceID" };

				DatasetSynchronizer.CompareDataSets(ctm);

				DataTableUpdater.UpdateTable(adapter, "MACOSINFO", osInfoInDb, sqlcon, false, null);
			}
			catch (Exception ex)
			{
				Logger.Info(myMac, ex);
			}
			osInfoInDb.Dispose();
			osInfoNewScan?.Dispose();
			adapter.Dispose();
		}

		/// <summary>
		/// True for a null or zero-length list; the Save methods use it to choose between syncing
		/// and deleting.
		/// </summary>
		public bool IsNullOrEmpty<T>(List<T> list)
		{
			return list == null || list.Count == 0;
		}
		#endregion
	}
}
