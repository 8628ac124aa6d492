/*
 * Collects hardware and configuration inventory from WMI for one scanned asset and stores it one
 * section at a time. Each Get method loads the asset's stored rows, clones their schema into an
 * empty table and adds one new row per WMI object returned by querystr. It then hands both tables
 * to DatasetSynchronizer and writes the stored table back through the same adapter. Groups,
 * autorun entries and boot configurations are reduced to ids in shared lookup tables, which are
 * cached on scanConfig under locks. The computer system and product methods also write
 * manufacturer, model and serial number to tblAssetCustom and to the ScanningAsset, and the system
 * method reads the product version that the product method stored.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Management;
using System.Security;
using System.Security.Cryptography;
using Miletra.Scanning.Extensions;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.Database;
using PrineMex.IDL.Data;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Extensions;
using PrineMex.Utilities.Hashing;
using PrineMex.Utilities.Reflection;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.Database;
using PrineMex.Interfaces;
using Microsoft.Win32;
using static PrineMex.Utilities.Strings.MyStrings;

namespace PrineMex
{
	public sealed partial class WmiScanningManager : IWmiScanningManager
	{
		/// <summary>
		/// Rebuilds the asset's tblPhysicalMemory rows from the WMI objects and stores their summed
		/// size in tblassets.memory. The read query filters on AssetIdNumeric, while new rows are
		/// stamped with AssetID.
		/// </summary>
		public void GetWMIMemory(string querystr, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
		{
			var tblMemory = new DataTable();
			var tblMemoryNew = new DataTable();
			var objDataAdapter = database.NewDbDataAdapter();
			DataRow rowMem;
			// Read before the scan starts, so the last-scan stamp written at the end is the start
			// time, not the finish time.
			var databaseDateTime = dateTimeService.GetDatabaseDateTime();
			long totalMemorySize = 0;
			var blockNumber = 0L;
			try
			{
				objDataAdapter.SelectCommand = database.NewDbCommand("select * from tblPhysicalMemory where AssetID = @AssetID", sqlConnection);
				database.AddParameterWithValue(objDataAdapter.SelectCommand, "@AssetID", myScanningAsset.AssetIdNumeric);
				objDataAdapter.Fill(tblMemory);

				// Relaxed before Clone so the new table inherits a nullable lastchanged column,
				// and rows built from WMI need not supply it.
				tblMemory.Columns["lastchanged"].AllowDBNull = true;
				// Clone copies the columns and constraints but no rows, which gives an empty table
				// with the same schema for the fresh scan.
				tblMemoryNew = tblMemory.Clone();

				using (var myWmiMemory = new ManagementObjectDisposer())
				{
					foreach (var oS in myWmiMemory.Get(querystr, myScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
					{
						rowMem = tblMemoryNew.NewRow();
						rowMem["AssetID"] = myScanningAsset.AssetID;
						// blockNumber passes from one object to the next through the return value,
						// and totalMemorySize accumulates through the ref argument.
						blockNumber = MapMemoryRow(oS, rowMem, tblMemoryNew, blockNumber,"tblPhysicalMemory", ref totalMemorySize);
						tblMemoryNew.Rows.Add(rowMem);
					}
					
					// Both tables go to the synchronizer, but only tblMemory is written by
					// UpdateTable, so the new scan reaches the database only through changes made
					// to tblMemory before that call.
					DatasetSynchronizer.SyncTableRows(section, tblMemory, tblMemoryNew, "tblPhysicalMemory", myScanningAsset, sqlConnection);
					DataTableUpdater.UpdateTable(objDataAdapter, "WMI" + section, tblMemory, sqlConnection, false, null);
					// The sum is divided by 1024 twice, so 8589934592 becomes 8192. With no WMI
					// objects the total stays 0 and 0 is written.
					database.ExecuteNonQuery(sqlConnection,
						"update tblassets set memory=@memory where assetid=@assetid",
						database.NewDBParameter("@memory", totalMemorySize / 1024d / 1024d),
						database.NewDBParameter("@assetid", myScanningAsset.AssetIdNumeric));
				}
			}
			catch (Exception exception)
			{
				// Catches failures in the query, the WMI enumeration and the writes alike; the
				// code after the try block still runs afterwards.
				scanningBase.HandleConnectionError(exception, myScanningAsset, section, sqlConnection);
			}


			// Placed after the try/catch, so the section's last-scan time is updated even when the
			// scan failed and the error was handled above.
			myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
			tblMemory.Dispose();
			tblMemoryNew.Dispose();

			objDataAdapter.Dispose();
		}
		/// <summary>
		/// Stores the WMI computer system rows in tblComputersystem and copies manufacturer and
		/// model to the asset and to tblAssetCustom.
		/// </summary>
		private void GetWmiComputerSystem(string querystr, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
		{
			var tblComputerSystem = new DataTable();
			var tblComputerSystemNew = new DataTable();
			var objDataAdapter = database.NewDbDataAdapter();
			DataRow rowComputerSystem;
			var databaseDateTime = dateTimeService.GetDatabaseDateTime();
			try
			{
				objDataAdapter.SelectCommand = database.NewDbCommand("select * from tblComputersystem where AssetID = @AssetID", sqlConnection);
				database.AddParameterWithValue(objDataAdapter.SelectCommand, "@AssetID", myScanningAsset.AssetIdNumeric);
				objDataAdapter.Fill(tblComputerSystem);

				tblComputerSystem.Columns["lastchanged"].AllowDBNull = true;
				tblComputerSystemNew = tblComputerSystem.Clone();

				using (var myWmiCs = new ManagementObjectDisposer())
				{
					foreach (var oS in myWmiCs.Get(querystr, myScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
					{
						rowComputerSystem = tblComputerSystemNew.NewRow();
						rowComputerSystem["AssetID"] = myScanningAsset.AssetID;
						var strPropName = "";
						var model = "";

						// FillRowFromWmiObject fills the row, returns the manufacturer and passes
						// the full model back through the ref argument; the manufacturer is never
						// written to the row.
						strPropName = FillRowFromWmiObject(oS, rowComputerSystem, strPropName, ref model);
						myScanningAsset.Manufacturer = strPropName.Replace("\t", "").Trim();
						// When the manufacturer contains lenovo in any case and the stored product
						// version does not match DigitsOnlyRegex, that version becomes the model;
						// otherwise the WMI model is used. The version is whatever the asset holds
						// at this point, set by GetWmiComputerSystemProduct if that ran first.
						myScanningAsset.Model = myScanningAsset.Manufacturer.ToLowerInvariant().Contains("lenovo") && !StringHelpers.DigitsOnlyRegex.IsMatch(myScanningAsset.ComputerSystemProductVersion)
							? myScanningAsset.ComputerSystemProductVersion
							: model.Replace("\t", "").Trim();

						// Called once per WMI object, so when there are several objects the last
						// one's values are the ones left in tblAssetCustom.
						UpdateAssetCustomFromCS(sqlConnection, myScanningAsset.Model, myScanningAsset.Manufacturer, myScanningAsset.AssetID);

						tblComputerSystemNew.Rows.Add(rowComputerSystem);
					}

					var compareDataModel = new CompareDataSetsModel();
					compareDataModel.Section = section;
					compareDataModel.RstOriginal = tblComputerSystem;
					compareDataModel.RstNewScan = tblComputerSystemNew;
					compareDataModel.Table = "tblComputersystem";
					compareDataModel.MyScanningAsset = myScanningAsset;
					compareDataModel.SqlCon = sqlConnection;
					// The comparison is keyed on AssetID alone, while the product table also uses
					// UUID.
					compareDataModel.KeyColumns = ["AssetID"];
					DatasetSynchronizer.CompareDataSets(compareDataModel);
					DataTableUpdater.UpdateTable(objDataAdapter, "WMI" + section, tblComputerSystem, sqlConnection, false, null);
				}
			}
			catch (Exception exception)
			{
				scanningBase.HandleConnectionError(exception, myScanningAsset, section, sqlConnection);
			}


			myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
			tblComputerSystem.Dispose();
			tblComputerSystemNew.Dispose();
			objDataAdapter.Dispose();
		}
		/// <summary>
		/// Stores the WMI computer system product rows in tblComputerSystemProduct and takes the
		/// serial number and version from them for the asset.
		/// </summary>
		private void GetWmiComputerSystemProduct(string querystr, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
		{
			var tblComputerSysProd = new DataTable();
			var tblComputerSysProdNew = new DataTable();
			var objDataAdapter = database.NewDbDataAdapter();
			DataRow rowComputerSysProd;
			var databaseDateTime = dateTimeService.GetDatabaseDateTime();
			try
			{
				objDataAdapter.SelectCommand = database.NewDbCommand("select * from tblComputerSystemProduct where AssetID = @AssetID", sqlConnection);
				database.AddParameterWithValue(objDataAdapter.SelectCommand, "@AssetID", myScanningAsset.AssetIdNumeric);
				objDataAdapter.Fill(tblComputerSysProd);

				tblComputerSysProd.Columns["lastchanged"].AllowDBNull = true;
				tblComputerSysProdNew = tblComputerSysProd.Clone();

				using (var myWmiCsp = new ManagementObjectDisposer())
				{
					foreach (var oSSystemProduct in myWmiCsp.Get(querystr, myScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
					{
						rowComputerSysProd = tblComputerSysProdNew.NewRow();
						rowComputerSysProd["AssetID"] = myScanningAsset.AssetID;
						var strSerialNumber = "";
						var csProd = "";
						// Each property is checked in a fixed order: arrays, then date-named
						// properties, then strings, and anything else is copied raw at the end of
						// the loop.
						foreach (var objProperty in oSSystemProduct.Properties)
						{
							// Array values are stored as one comma-joined string; if the
							// conversion fails, the error is logged and the column is left unset.
							if (oSSystemProduct[objProperty.Name] is Array loveAnArray)
							{
								try
								{
									rowComputerSysProd[objProperty.Name] = loveAnArray.ConvertArray(",").Trim();
									continue;
								}
								catch (Exception exception)
								{
									Logger.DBG(exception, "Error converting array during get wmi comp system product");
									continue;
								}
							}
							// Any property whose name contains date in any case is handed to
							// SetDateValue instead of being copied, and that includes names
							// containing Update.
							if (objProperty.Name.IndexOf("date", StringComparison.OrdinalIgnoreCase) != -1)
							{
								SetDateValue(oSSystemProduct, rowComputerSysProd, objProperty.Name, "wmi comp system product");
								continue;
							}

							if (oSSystemProduct[objProperty.Name] is string)
							{
								switch (LCase(objProperty.Name))
								{
									// The identifying number is kept only as the serial number and
									// is never written to the row.
									case "identifyingnumber":
										try
										{
											strSerialNumber = oSSystemProduct[objProperty.Name].ToString().Trim();
											continue;
										}
										catch
										{
											strSerialNumber = "";
											continue;
										}
									// Written to the row with tabs removed and also kept as the
									// asset's product version; if the read fails, both become
									// empty.
									case "version":
										try
										{
											var tempCsProdVersion = oSSystemProduct[objProperty.Name].ToString().Trim().Replace("\t", "");
											rowComputerSysProd[objProperty.Name] = tempCsProdVersion;
											csProd = tempCsProdVersion;
										}
										catch
										{
											rowComputerSysProd[objProperty.Name] = "";
											csProd = "";
										}
										continue;
									// If the read fails, the column gets placeholder text, and if
									// even that assignment fails, an empty string.
									default:
										try
										{
											rowComputerSysProd[objProperty.Name] = oSSystemProduct[objProperty.Name].ToString().Trim();
											continue;
										}
										catch
										{
											try
											{
												rowComputerSysProd[objProperty.Name] = "Error retrieving value";
											}
											catch
											{
												rowComputerSysProd[objProperty.Name] = "";
											}

											continue;
										}
								}
							}

							// Values that are neither arrays, date-named nor strings are stored as
							// they are, with null mapped to DBNull.
							rowComputerSysProd[objProperty.Name] = oSSystemProduct[objProperty.Name] ?? DBNull.Value;
						}

						// Overwritten for each WMI object, so the last object wins;
						// GetWmiComputerSystem later reads the version for its Lenovo rule.
						myScanningAsset.SerialNumber = strSerialNumber.Replace("\t", "").Trim();
						myScanningAsset.ComputerSystemProductVersion = csProd.Replace("\t", "").Trim();

						// Runs inside the loop, so tblAssetCustom receives each object's serial in
						// turn.
						UpdateAssetCustomFromCSP(sqlConnection, myScanningAsset, databaseDateTime);

						tblComputerSysProdNew.Rows.Add(rowComputerSysProd);
					}

					var compareDataModel = new CompareDataSetsModel();
					compareDataModel.Section = section;
					compareDataModel.RstNewScan = tblComputerSysProdNew;
					compareDataModel.RstOriginal = tblComputerSysProd;
					compareDataModel.Table = "tblComputerSystemProduct";
					compareDataModel.MyScanningAsset = myScanningAsset;
					compareDataModel.SqlCon = sqlConnection;
					// Keyed on AssetID and UUID, so a product with a different UUID is compared as
					// a different row.
					compareDataModel.KeyColumns = ["AssetID", "UUID"];
					DatasetSynchronizer.CompareDataSets(compareDataModel);
					DataTableUpdater.UpdateTable(objDataAdapter, "WMI" + section, tblComputerSysProd, sqlConnection, false, null);
				}
			}
			catch (Exception exception)
			{
				scanningBase.HandleConnectionError(exception, myScanningAsset, section, sqlConnection);
			}


			myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
			tblComputerSysProd.Dispose();
			tblComputerSysProdNew.Dispose();
			objDataAdapter.Dispose();
		}
		/// <summary>
		/// Writes the scanned serial number into the asset's tblAssetCustom row. The row must
		/// exist, because Rows[0] is read without a check.
		/// </summary>
		public void UpdateAssetCustomFromCSP(IDbConnection sqlConnection, ScanningAsset myScanningAsset, DateTime dbDateTime)
		{
			using var rstasset = new DataTable();
			using var objDataAdapter = database.NewDbDataAdapter();
			objDataAdapter.SelectCommand = database.NewDbCommand("select custid, serialnumber, serialnumberlock, SerialNumberScanned, Lastchanged from tblAssetCustom where assetid=@assetid", sqlConnection);
			database.AddParameterWithValue(objDataAdapter.SelectCommand, "@assetid", myScanningAsset.AssetID);
			objDataAdapter.Fill(rstasset);
			// A null serial is treated as empty, so the code below never trims or cuts a null.
			var serialNumber = myScanningAsset.SerialNumber == null ? string.Empty : myScanningAsset.SerialNumber.Trim();
			// Unless the serial is locked, the stored value is replaced even by an empty scan
			// result, and Lastchanged is set to dbDateTime.
			if (!rstasset.Rows[0]["serialnumberLock"].Locked())
			{
				// Cut to 100 characters, so a 120-character serial keeps only its first 100.
				rstasset.Rows[0]["serialnumber"] = serialNumber.Left(100);
				rstasset.Rows[0]["Lastchanged"] = dbDateTime;
			}
			// SerialNumberScanned takes the scanned value whatever the lock says, but it is left
			// as it is when nothing was scanned.
			if (!string.IsNullOrEmpty(serialNumber))
			{
				if (serialNumber.Length > 100)
				{
					Logger.Warn("Serial number for " + myScanningAsset.AssetUnique + " will be truncated: " + serialNumber);
				}
				rstasset.Rows[0]["SerialNumberScanned"] = serialNumber.Left(100);
			}
			DataTableUpdater.UpdateTable(objDataAdapter, "CompSystemProd", rstasset, sqlConnection, false, null);
		}
		/// <summary>
		/// Copies the scanned manufacturer and model into the asset's tblAssetCustom row, which
		/// must exist because Rows[0] is read directly.
		/// </summary>
		public void UpdateAssetCustomFromCS(IDbConnection sqlConnection, string model, string manufacturer, string assetId)
		{
			using var rowData = new DataTable();
			using var objDataAdapter = database.NewDbDataAdapter();
			objDataAdapter.SelectCommand = database.NewDbCommand("select custid,manufacturer,manufacturerlock,model,modellock from tblAssetCustom where assetid=@assetid", sqlConnection);
			database.AddParameterWithValue(objDataAdapter.SelectCommand, "@assetid", assetId);
			objDataAdapter.Fill(rowData);

			// When unlocked, the manufacturer is written even when it is blank.
			if (!rowData.Rows[0]["manufacturerLock"].Locked())
			{
				rowData.Rows[0]["manufacturer"] = manufacturer;
			}
			// A blank or whitespace-only model leaves the stored model unchanged, even when it is
			// unlocked.
			if (!string.IsNullOrWhiteSpace(model) && !rowData.Rows[0]["modelLock"].Locked())
			{
				rowData.Rows[0]["model"] = model;
			}
			DataTableUpdater.UpdateTable(objDataAdapter, "CompSystem", rowData, sqlConnection, false, null);
		}
		
		/// <summary>
		/// Stores the WMI group rows in tblGroups, with each row pointing to a shared tblgroupuni
		/// id found from the group's sid and name.
		/// </summary>
		private void GetWmiGroups(string querystr, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
		{
			#region "Variables"

			var tblGroups = new DataTable();
			var tblGroupsNew = new DataTable();
			var objDataAdapter = database.NewDbDataAdapter();
			DataRow rowGroup = null;

			#endregion 
			var databaseDateTime = dateTimeService.GetDatabaseDateTime();
			try
			{
				objDataAdapter.SelectCommand = database.NewDbCommand("select * from tblGroups where AssetID = @AssetID", sqlConnection);
				database.AddParameterWithValue(objDataAdapter.SelectCommand, "@AssetID", myScanningAsset.AssetIdNumeric);
				objDataAdapter.Fill(tblGroups);

				tblGroups.Columns["lastchanged"].AllowDBNull = true;
				tblGroupsNew = tblGroups.Clone();

				using (var myWmiGroups = new ManagementObjectDisposer())
				{
					foreach (ManagementObject oSLoc in myWmiGroups.Get(querystr, myScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
					{
						rowGroup = tblGroupsNew.NewRow();
						rowGroup["AssetID"] = myScanningAsset.AssetID;
						var sid = "";
						var LocalGroupName = "";
						foreach (var objProperty in oSLoc.Properties)
						{
							if (oSLoc[objProperty.Name] is Array loveAnArray)
							{
								try
								{
									rowGroup[objProperty.Name] = loveAnArray.ConvertArray(",").Trim();
									continue;
								}
								catch (Exception exception)
								{
									Logger.DBG(exception, "Error converting array during get wmi groups");
									continue;
								}
							}
							if (objProperty.Name.IndexOf("date", StringComparison.OrdinalIgnoreCase) != -1)
							{
								SetDateValue(oSLoc, rowGroup, objProperty.Name, "wmi groups");
								continue;
							}

							// Unlike the computer system methods, values are not sorted by type
							// first, so numbers and other non-string values are stored as their
							// ToString text.
							switch (LCase(objProperty.Name))
							{
								// The sid and the name are not written to the row; together they
								// pick the groupid below.
								case "sid":
									try
									{
										sid = oSLoc[objProperty.Name].ToString().Trim();
									}
									catch
									{
										sid = "";
									}

									break;
								case "name":
									try
									{
										LocalGroupName = oSLoc[objProperty.Name].ToString().Trim();
									}
									catch
									{
										LocalGroupName = "";
									}

									break;
								default:
									try
									{
										// A null property value makes ToString throw, so such a
										// column gets the placeholder text instead.
										rowGroup[objProperty.Name] = oSLoc[objProperty.Name].ToString().Trim();
									}
									catch
									{
										try
										{
											rowGroup[objProperty.Name] = "Error retrieving value";
										}
										catch
										{
											rowGroup[objProperty.Name] = "";
										}
									}
									break;
							}
						}


						// With tabs removed, the tab used as a separator in the cache key below
						// cannot be mistaken for part of a value.
						sid = Trim(Replace(sid, "\t", ""));
						LocalGroupName = Trim(Replace(LocalGroupName, "\t", ""));

						var id = 0;
						// The lock keeps the cache lookup, the database lookup-or-insert and the
						// cache Add together, so two concurrent scans cannot add the same key
						// twice.
						lock (scanConfig.LockGroupUniTable)
						{
							// The key is sid, a tab and the name, all lowercased, for example
							// s-1-5-32-544, a tab and administrators; a result of 0 is treated as
							// no cached id and sends the code to the database.
							id = Convert.ToInt32(scanConfig.GroupUniTable[LCase(sid + "\t" + LocalGroupName)]);
							if (id == 0)
							{
								// GetUniqueKey is given the lookup query and the insert statement
								// for this sid and name. Its id is cached under the lowercased
								// key, so later groups that differ only in case reuse it without
								// touching the database.
								id = database.GetUniqueKey(sqlConnection, "SELECT groupid FROM tblgroupuni WHERE [sid] = @sid and [name] = @name",
									"INSERT INTO [tblgroupuni]([sid],[name]) VALUES (@sid,@name)",
									database.NewDBParameter("@sid", sid),
									database.NewDBParameter("@name", LocalGroupName));
								scanConfig.GroupUniTable.Add(LCase(sid + "\t" + LocalGroupName), id);
							}
						}

						rowGroup["groupid"] = id;
						tblGroupsNew.Rows.Add(rowGroup);
						rowGroup = null;
					}

					DatasetSynchronizer.SyncTableRows(section, tblGroups, tblGroupsNew, "tblGroups", myScanningAsset, sqlConnection);
					DataTableUpdater.UpdateTable(objDataAdapter, "WMI" + section, tblGroups, sqlConnection, false, null);
				}
			}
			catch (Exception exception)
			{
				scanningBase.HandleConnectionError(exception, myScanningAsset, section, sqlConnection);
			}


			myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
			tblGroups.Dispose();
			tblGroupsNew.Dispose();
			objDataAdapter.Dispose();
		}
		/// <summary>
		/// Stores the WMI autorun rows in tblAutorun, and each row points to a shared location id
		/// and a shared caption-and-command id.
		/// </summary>
		private void GetWmiAutorun(string querystr, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
		{
			var tblAutorun = new DataTable();
			var tblAutorunNew = new DataTable();
			var objDataAdapter = database.NewDbDataAdapter();
			DataRow rowAutorun;
			var databaseDateTime = dateTimeService.GetDatabaseDateTime();
			var iD = 0;
			var locationId = 0;
			try
			{
				objDataAdapter.SelectCommand = database.NewDbCommand("select * from tblAutorun where AssetID = @AssetID", sqlConnection);
				database.AddParameterWithValue(objDataAdapter.SelectCommand, "@AssetID", myScanningAsset.AssetIdNumeric);
				objDataAdapter.Fill(tblAutorun);

				tblAutorun.Columns["lastchanged"].AllowDBNull = true;
				tblAutorunNew = tblAutorun.Clone();

				using (var myWmiservice = new ManagementObjectDisposer())
				{
					foreach (ManagementObject objWmi in myWmiservice.Get(querystr, myScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
					{
						rowAutorun = tblAutorunNew.NewRow();
						rowAutorun["AssetID"] = myScanningAsset.AssetID;
						var strCaption = "";
						var strCommand = "";
						var strLocation = "";

						// MapAutorunRow fills the row and returns the caption, and passes the
						// command and location back through ref arguments.
						strCaption = MapAutorunRow(objWmi, rowAutorun, strCaption, ref strCommand, ref strLocation);
						strLocation = Trim(Replace(strLocation, "\t", ""));
						strCaption = Trim(Replace(strCaption, "\t", ""));
						strCommand = Trim(Replace(strCommand, "\t", ""));

						lock (scanConfig.LockAutorunLocTable)
						{
							// Location ids are cached by lowercased location text, and a value of
							// 0 sends the lookup to tblautorunloc.
							locationId = Convert.ToInt32(scanConfig.AutorunLocTable[LCase(strLocation)]);
							if (locationId == 0)
							{
								locationId = database.GetUniqueKey(sqlConnection, "SELECT LocationID FROM tblautorunloc WHERE Location = @Location",
									"INSERT INTO [tblautorunloc]([Location]) VALUES (@Location)",
									database.NewDBParameter("@Location", strLocation));
								scanConfig.AutorunLocTable.Add(LCase(strLocation), locationId);
							}
						}

						rowAutorun["LocationID"] = locationId;

						lock (scanConfig.LockAutorunUniTable)
						{
							// One autorun entry is identified by caption and command joined by a
							// tab and lowercased, so entries that differ only in case share one
							// id.
							iD = Convert.ToInt32(scanConfig.AutorunUniTable[LCase(strCaption + "\t" + strCommand)]);
							if (iD == 0)
							{
								iD = database.GetUniqueKey(sqlConnection, "SELECT AutorunUNI FROM tblautorununi WHERE Caption = @Caption AND [Command] = @Command",
									"INSERT INTO tblautorununi(Caption, [Command]) VALUES (@Caption, @Command)",
									database.NewDBParameter("@Command", strCommand),
									database.NewDBParameter("@Caption", strCaption));
								scanConfig.AutorunUniTable.Add(LCase(strCaption + "\t" + strCommand), iD);
							}
						}

						rowAutorun["AutorunUNI"] = iD;

						tblAutorunNew.Rows.Add(rowAutorun);
					}

					DatasetSynchronizer.SyncTableRows(section, tblAutorun, tblAutorunNew, "tblAutorun", myScanningAsset, sqlConnection);
					DataTableUpdater.UpdateTable(objDataAdapter, "WMI" + section, tblAutorun, sqlConnection, false, null);
				}
			}
			catch (Exception exception)
			{
				scanningBase.HandleConnectionError(exception, myScanningAsset, section, sqlConnection);
			}


			myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
			tblAutorun.Dispose();
			tblAutorunNew.Dispose();
			objDataAdapter.Dispose();
		}

		/// <summary>
		/// Returns the property's text trimmed, or an empty string if reading or converting it
		/// throws, which includes a null value.
		/// </summary>
		private static string ReadPropertyString(ManagementObject objWmi, PropertyData objProperty)
		{
			try
			{
				return objWmi[objProperty.Name].ToString().Trim();
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// Behaves exactly like ReadPropertyString.
		/// </summary>
		private static string ReadPropertyTrimmed(ManagementObject objWmi, PropertyData objProperty)
		{
			try
			{
				return objWmi[objProperty.Name].ToString().Trim();
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// Behaves exactly like ReadPropertyString.
		/// </summary>
		private static string ReadPropertyText(ManagementObject objWmi, PropertyData objProperty)
		{
			try
			{
				return objWmi[objProperty.Name].ToString().Trim();
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// Stores the WMI boot configuration rows in tblbootconfiguration, and each row points to a
		/// shared id in tblbootconfigurationuni found through a hash of its directory values.
		/// </summary>
		private void GetWmiBootConfiguration(string querystr, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
		{
			#region "Variables"

			var tblBootconfiguration = new DataTable();
			var tblBootconfigurationNew = new DataTable();
			var objDataAdapter = database.NewDbDataAdapter();
			DataRow rowBootconfiguration = null;
			var configurationuniid = 0;
			#endregion 
			var databaseDateTime = dateTimeService.GetDatabaseDateTime();
			try
			{
				objDataAdapter.SelectCommand = database.NewDbCommand("select * from tblbootconfiguration where AssetID = @AssetID", sqlConnection);
				database.AddParameterWithValue(objDataAdapter.SelectCommand, "@AssetID", myScanningAsset.AssetIdNumeric);
				objDataAdapter.Fill(tblBootconfiguration);

				tblBootconfiguration.Columns["lastchanged"].AllowDBNull = true;
				tblBootconfigurationNew = tblBootconfiguration.Clone();

				using (var myWmiBootConfig = new ManagementObjectDisposer())
				{
					foreach (ManagementObject objWmi in myWmiBootConfig.Get(querystr, myScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
					{
						rowBootconfiguration = tblBootconfigurationNew.NewRow();
						rowBootconfiguration["AssetID"] = myScanningAsset.AssetID;
						var boot = "";
						var caption = "";
						var path = "";
						var script = "";
						var temp = "";
						var settingID = "";

						// MapBootConfigurationRow returns the caption and passes back boot,
						// script, temp and path through ref arguments; script is stored below as
						// ScratchDirectory.
						caption = MapBootConfigurationRow(objWmi, rowBootconfiguration, caption, ref boot, ref script, ref temp, ref path);
						boot = Trim(Replace(boot, "\t", ""));
						caption = Trim(Replace(caption, "\t", ""));
						path = Trim(Replace(path, "\t", ""));
						script = Trim(Replace(script, "\t", ""));
						temp = Trim(Replace(temp, "\t", ""));

						// The five values are joined by tabs in the order boot, caption, path,
						// script, temp, then lowercased and hashed with SHA-1. For example, boot
						// C:\Windows with the other four empty hashes c:\windows followed by four
						// tabs, so settings that differ only in case share one id.
						settingID = Sha1Hasher.GetSHA1(LCase(boot + "\t" + caption + "\t" + path + "\t" + script + "\t" + temp));

						lock (scanConfig.LockBootConfigurationUniTable)
						{
							configurationuniid = Convert.ToInt32(scanConfig.BootConfigurationUniTable[settingID]);
							if (configurationuniid == 0)
							{
								// The hash is the only lookup key, and the insert stores the
								// values with their original case as seen by the first scan that
								// produced that hash.
								configurationuniid = database.GetUniqueKey(sqlConnection, "SELECT bootconfigurationuniID FROM tblbootconfigurationuni WHERE hash = @hash",
									"INSERT INTO [tblbootconfigurationuni]([hash],BootDirectory,[Caption],ConfigurationPath,ScratchDirectory,TempDirectory) VALUES (@hash,@BootDirectory,@Caption,@ConfigurationPath,@ScratchDirectory,@TempDirectory)",
									database.NewHashParameter("@hash", settingID),
									database.NewDBParameter("@BootDirectory", boot),
									database.NewDBParameter("@Caption", caption),
									database.NewDBParameter("@ConfigurationPath", path),
									database.NewDBParameter("@ScratchDirectory", script),
									database.NewDBParameter("@TempDirectory", temp)
								);
								scanConfig.BootConfigurationUniTable.Add(settingID, configurationuniid);
							}
						}

						rowBootconfiguration["bootconfigurationuniID"] = configurationuniid;
						tblBootconfigurationNew.Rows.Add(rowBootconfiguration);
						rowBootconfiguration = null;
					}

					DatasetSynchronizer.SyncTableRows(section, tblBootconfiguration, tblBootconfigurationNew, "tblbootconfiguration", myScanningAsset, sqlConnection);
					DataTableUpdater.UpdateTable(objDataAdapter, "WMI" + section, tblBootconfiguration, sqlConnection, false, null);
				}
			}
			catch (Exception exception)
			{
				scanningBase.HandleConnectionError(exception, myScanningAsset, section, sqlConnection);
			}


			myScanningAsset.UpdateLastScan(section, databaseDateTime, sqlConnection, database);
			tblBootconfiguration.Dispose();
			tblBootconfigurationNew.Dispose();
			objDataAdapter.Dispose();
		}
		/// <summary>
		/// Copies every property of objWmi into the row and returns the manufacturer, starting from
		/// the strPropName passed in, so that value comes back unchanged when no string
		/// manufacturer is found; the model is passed back through model.
		/// </summary>
		private static string FillRowFromWmiObject(ManagementObject objWmi, DataRow rowComputerSystem, string strPropName, ref string model)
		{
			foreach (var objProperty in objWmi.Properties)
			{
				if (objWmi[objProperty.Name] is Array loveAnArray)
				{
					try
					{
						rowComputerSystem[objProperty.Name] = loveAnArray.ConvertArray(",").Trim();
						continue;
					}
					catch (Exception exception)
					{
						Logger.DBG(exception, "Error converting array during get wmi company system");
						continue;
					}
				}
				// Date-named properties are converted directly with WmiUtils.WmiDateToDate; a
				// conversion failure is logged and the column is left unset.
				if (objProperty.Name.IndexOf("date", StringComparison.OrdinalIgnoreCase) > -1)
				{
					try
					{
						rowComputerSystem[objProperty.Name] = WmiUtils.WmiDateToDate(objWmi[objProperty.Name].ToString());
						continue;
					}
					catch (Exception exception)
					{
						Logger.DBG(exception, "Error converting date during get wmi company system");
						continue;
					}
				}

				// Only string values reach the switch; other types fall through to the raw copy at
				// the end.
				if (objWmi[objProperty.Name] is string)
				{
					switch (LCase(objProperty.Name))
					{
						case "manufacturer":
							try
							{
								strPropName = objWmi[objProperty.Name].ToString()?.Trim();
								continue;
							}
							catch
							{
								strPropName = "";
								continue;
							}
						case "model":
							try
							{
								model = objWmi[objProperty.Name].ToString()?.Trim();
								// The row gets at most 255 characters, while the full model is
								// handed back to the caller.
								rowComputerSystem[objProperty.Name] = model.Left(255);
								continue;
							}
							catch
							{
								model = "";
								continue;
							}
						default:
							try
							{
								rowComputerSystem[objProperty.Name] = objWmi[objProperty.Name].ToString()?.Trim();
								continue;
							}
							catch
							{
								try
								{
									rowComputerSystem[objProperty.Name] = "Error retrieving value";
								}
								catch
								{
									rowComputerSystem[objProperty.Name] = "";
								}

								continue;
							}
					}
				}

				// Values that are neither arrays, date-named nor strings are copied as they are,
				// with null stored as DBNull.
				rowComputerSystem[objProperty.Name] = objWmi[objProperty.Name] ?? DBNull.Value;
			}

			return strPropName;
		}
	}
}
