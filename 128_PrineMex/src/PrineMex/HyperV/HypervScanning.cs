/*
 * Scans a Hyper-V host over WMI for its guest virtual machines and stores them as assets and guest
 * rows. ScanHyperV opens the host's virtualization namespace; GetVirtualMachines builds one
 * HyperVVmInfo per guest, and ScanMemory and ScanMacAddresses then fill memory and MAC addresses
 * into those same objects by matching each guest's SystemName inside WMI InstanceIDs. UpdateAsset
 * resolves or creates a guest asset per VM through GetOrCreateGuestAsset, syncs tblHyperVGuest and
 * then tblHyperVGuestNetwork against the stored rows, records indirect scans and writes last-scan
 * timings. A dictionary from MAC to instance id, shared across one UpdateAsset call, stops two
 * guests in the same run from claiming one MAC.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Miletra.EF.Toolkit;
using Miletra.Scanning.Extensions;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Echo;
using PrineMex.IBL.HyperV;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Database;
using PrineMex.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Asset = PrineMex.Domain.Asset;
using AssetCustom = PrineMex.Domain.AssetCustom;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.MacAddresses;

namespace PrineMex.HyperV
{
	/// <summary>
	/// Scanner for one Hyper-V host per call; it keeps no per-scan state in fields, so all state
	/// for a scan travels through parameters and locals.
	/// </summary>
	[System.CLSCompliant(false)]
	public class HypervScanning : IHypervScanning
	{
		/// <summary>
		/// Services resolved once in the constructor and shared by every scan this instance runs.
		/// </summary>
		private readonly PrineMex.BL.IScanConfig scanConfig;
		private readonly PrineMex.Utilities.Data.IDB database;
		private readonly PrineMex.IBL.IAssetManager assetManager;
		private readonly PrineMex.IBL.IAssetCustomManager assetCustomManager;
		private readonly PrineMex.IBL.IAssetMacAddressManager assetMacAddressManager;
		private readonly Miletra.EF.Toolkit.IDbContextFactory dbContextFactory;
		private readonly PrineMex.Utilities.IDateTimeService dateTimeService;
		private readonly PrineMex.IDL.IIndirectScanRepository indirectScanRepository;
		private readonly PrineMex.IBL.Echo.IEchoGroupManager echoGroupManager;
		private readonly PrineMex.IBL.HyperV.IHyperVGuestManager hyperVGuestManager;
		/// <summary>
		/// Every dependency is fetched with GetRequiredService, so a missing registration fails
		/// here at construction rather than partway through a scan.
		/// </summary>
		public HypervScanning(IServiceProvider serviceProvider)
		{
			if (serviceProvider == null)
			{
				throw new ArgumentNullException(nameof(serviceProvider));
			}
			scanConfig = serviceProvider.GetRequiredService<PrineMex.BL.IScanConfig>();
			database = serviceProvider.GetRequiredService<PrineMex.Utilities.Data.IDB>();
			assetManager = serviceProvider.GetRequiredService<PrineMex.IBL.IAssetManager>();
			assetCustomManager = serviceProvider.GetRequiredService<PrineMex.IBL.IAssetCustomManager>();
			assetMacAddressManager = serviceProvider.GetRequiredService<PrineMex.IBL.IAssetMacAddressManager>();
			dbContextFactory = serviceProvider.GetRequiredService<Miletra.EF.Toolkit.IDbContextFactory>();
			dateTimeService = serviceProvider.GetRequiredService<PrineMex.Utilities.IDateTimeService>();
			indirectScanRepository = serviceProvider.GetRequiredService<PrineMex.IDL.IIndirectScanRepository>();
			echoGroupManager = serviceProvider.GetRequiredService<PrineMex.IBL.Echo.IEchoGroupManager>();
			hyperVGuestManager = serviceProvider.GetRequiredService<PrineMex.IBL.HyperV.IHyperVGuestManager>();
		}
		/// <summary>
		/// WMI classes whose instances carry guest adapter addresses; both synthetic and emulated
		/// adapter settings are read so a guest gets MACs from either adapter type.
		/// </summary>
		internal static readonly IReadOnlyList<string> MacAddressSettingClasses =
		[
			"Msvm_SyntheticEthernetPortSettingData",
			"Msvm_EmulatedEthernetPortSettingData"
		];
		/// <summary>
		/// Resolved from the static container on each call rather than injected, so every use in
		/// SaveLastScans asks the container again.
		/// </summary>
		private static PrineMex.IDL.ILastScanRepository GetLastScanRepository()
		{
			return DiContainer.GetInstance<PrineMex.IDL.ILastScanRepository>();
		}
		/// <summary>
		/// Returns false when the asset may not be scanned for HYPERV or the namespace cannot be
		/// reached; it returns true as soon as Connect succeeds, even if a later step throws and is
		/// only logged.
		/// </summary>
		public bool ScanHyperV(ScanningAsset myScanningAsset, IDbConnection dbConnection)
		{
			if (!myScanningAsset.OkToScan("HYPERV"))
			{
				return false;
			}
			var scanSucceeded = false;
            Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, myScanningAsset, "HyperV scan started");
            // Taken before any WMI work so SaveLastScans can measure the whole scan from this
            // moment.
            var currentHyperScan = this.dateTimeService.GetDatabaseDateTime();
            try
			{
				// For a destination "host1" this gives \\host1\root\virtualization, and hosts at
				// or above the Win2012R2 level get \\host1\root\virtualization\v2.
				var wmiNamespace = $"\\\\{myScanningAsset.ScanDestination}\\root\\virtualization";
				if (myScanningAsset.WindowsVersion >= PrineMex.Domain.Asset.AssetOperatingSystem.Win2012R2)
				{
					wmiNamespace += @"\v2";
				}
                Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, myScanningAsset, $"Namespace: {wmiNamespace}");
                using (var scopeDisposer = new PrineMex.Utilities.ManagementScopeDisposer(wmiNamespace, myScanningAsset.WmiInfo.Options))
				{
					// Scope creation reports failure through flags instead of throwing; an invalid
					// namespace or class is logged as Hyper-V not being enabled, anything else as
					// a connection error, and the method returns false.
					if (scopeDisposer.Error)
					{
						var message = scopeDisposer.ErrorCode == PrineMex.Utilities.BaseClasses.WmiError.WMI_E_INVALID_NAMESPACE ||
								 scopeDisposer.ErrorCode == PrineMex.Utilities.BaseClasses.WmiError.WMI_E_INVALID_CLASS
							? $"Can't connect to {wmiNamespace}: Asset does not have Hyper-V enabled"
							: $"Can't connect to {wmiNamespace}: Error connecting to WMI namespace";
						Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, message);
					}
					else
					{
						// Connect can still throw ManagementException, which is handled below with
						// the same namespace/class distinction.
						scopeDisposer.Scope.Connect();
						scanSucceeded = true;
						// Order matters: memory and MAC scanning need the SystemName values read
						// here, and UpdateAsset needs all three steps done before it writes rows.
						var virtualMachines = GetVirtualMachines(myScanningAsset, scopeDisposer.Scope);
						ScanMemory(myScanningAsset, virtualMachines, scopeDisposer.Scope);
						ScanMacAddresses(myScanningAsset, virtualMachines, scopeDisposer.Scope);
						this.UpdateAsset(myScanningAsset, dbConnection, virtualMachines, currentHyperScan);
					}
				}
			}
			catch (System.Management.ManagementException mex)
			{
				// Same classification as the scope-error path: a missing namespace or class means
				// Hyper-V is absent and is not logged as a fault.
				if (mex.ErrorCode == System.Management.ManagementStatus.InvalidNamespace ||
					mex.ErrorCode == System.Management.ManagementStatus.InvalidClass)
				{
					Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, "Asset does not have Hyper-V enabled");
                }
				else
                {
					Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, myScanningAsset, mex);
                }
                // Releases the WMI error object the exception holds.
                mex.ErrorInformation?.Dispose();
            }
            catch (Exception ex)
            {
                // Any other failure is logged; scanSucceeded keeps whatever value it had, so a
                // failure after Connect still reports success.
                Logger.DBG(myScanningAsset, ex);
            }

            Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, myScanningAsset, "HyperV scan done");
            return scanSucceeded;
		}
		/// <summary>
		/// Lists guest machines from Msvm_ComputerSystem; the where clause keeps only entries whose
		/// element name differs from their name, which leaves out the host's own entry. A failure
		/// mid-enumeration is logged and the guests read so far are still returned.
		/// </summary>
		private static List<PrineMex.Domain.HyperV.HyperVVmInfo> GetVirtualMachines(IScanningAsset asset, System.Management.ManagementScope scope)
		{
			var virtualMachines = new List<PrineMex.Domain.HyperV.HyperVVmInfo>();
			using (var managementObjects = new PrineMex.Utilities.ManagementObjectDisposer())
            {
                try
                {
                    // Name is the display name, SystemName the WMI name used later as the guest's
                    // instance id for matching; a null health or enabled state becomes 0 through
                    // Convert.ToInt32.
                    foreach (var managementObject in managementObjects.Get("SELECT elementname,enabledstate,healthstate,name FROM Msvm_ComputerSystem where elementname <> name",
								 scope, PrineMex.Utilities.ManagementObjectDisposer.DefaultEnumerationSettings))
                    {
                        var virtualMachine = new PrineMex.Domain.HyperV.HyperVVmInfo
                        {
                            Name = managementObject["elementname"].ToString(),
                            SystemName = managementObject["name"].ToString(),
                            Healthstate = Convert.ToInt32(managementObject["healthstate"]),
                            Enabledstate = Convert.ToInt32(managementObject["enabledstate"])
                        };

                        Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, asset, $"Found VM: {virtualMachine.Name}");
                        virtualMachines.Add(virtualMachine);
                    }
                }
                catch (System.Management.ManagementException mex)
                {
                    LogManagementException(asset, mex, "Msvm_ComputerSystem");
                }
                catch (Exception ex)
                {
                    Logger.DBG(asset, ex);
                }

                return virtualMachines;
			}
		}
		/// <summary>
		/// Each class is read by its own call with its own exception handling, so a failure on
		/// synthetic adapters does not stop emulated adapters from being read.
		/// </summary>
		private static void ScanMacAddresses(IScanningAsset asset, IReadOnlyCollection<PrineMex.Domain.HyperV.HyperVVmInfo> virtualMachines, System.Management.ManagementScope scope)
		{
			foreach (var settingClass in MacAddressSettingClasses)
            {
                ScanMacAddressClass(asset, virtualMachines, scope, settingClass);
            }
		}
		/// <summary>
		/// Validates one adapter address and attaches it, formatted, to every guest whose
		/// SystemName appears in the adapter's InstanceID; a null id, empty address or all-zero MAC
		/// is dropped silently.
		/// </summary>
		internal static void AssignMacAddressToVm(IScanningAsset asset, IReadOnlyCollection<PrineMex.Domain.HyperV.HyperVVmInfo> virtualMachines, string instanceId, string address)
		{
            if (instanceId == null || string.IsNullOrEmpty(address) || MacAddressHelper.IsZeroMac(address))
            {
                return;
            }

            // WMI gives the address without separators, so exactly 12 hex digits are required;
            // this also keeps FormatMacAddress from reading past the end of the string.
            if (address.Length != 12 || !address.All(char.IsAsciiHexDigit))
            {
                Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, asset,
                    $"Ignored guest network adapter {instanceId}: address '{address}' is not a MAC address");
                return;
            }

            // For example "00155D010203" becomes "00:15:5D:01:02:03".
            var macAddress = FormatMacAddress(address);

            // Matching is by substring: the adapter's InstanceID must contain the guest's
            // SystemName.
            var matchingVms = virtualMachines.Where(vm => instanceId.Contains(vm.SystemName));
            foreach (var virtualMachine in matchingVms)
            {
                // A MAC already on the guest, compared without case, is not added twice, so the
                // same address found in both setting classes appears once.
                if (!virtualMachine.MacAddresses.Contains(macAddress, StringComparer.OrdinalIgnoreCase))
                {
                    virtualMachine.MacAddresses.Add(macAddress);
                    Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, asset,
                        virtualMachine.Name + " has MAC address " + macAddress);
                }
            }
        }
		/// <summary>
		/// Reads Address and InstanceID for every instance of one setting class and passes each
		/// pair to AssignMacAddressToVm; missing properties arrive as null and are dropped there.
		/// </summary>
		private static void ScanMacAddressClass(IScanningAsset asset, IReadOnlyCollection<PrineMex.Domain.HyperV.HyperVVmInfo> virtualMachines, System.Management.ManagementScope scope, string settingClass)
		{
			using (var managementObjects = new PrineMex.Utilities.ManagementObjectDisposer())
            {
                try
                {
                    foreach (var managementObject in managementObjects.Get($"SELECT Address, InstanceID FROM {settingClass}", scope,
								 PrineMex.Utilities.ManagementObjectDisposer.DefaultEnumerationSettings))
                    {
                        AssignMacAddressToVm(asset, virtualMachines, managementObject["InstanceID"]?.ToString(), managementObject["Address"]?.ToString());
                    }
                }
                catch (System.Management.ManagementException mex)
                {
                    LogManagementException(asset, mex, settingClass);
                }
                catch (Exception ex)
                {
                    Logger.DBG(asset, ex, $"Could not read {settingClass}");
                }
            }
        }
		/// <summary>
		/// Sets each guest's TotalMemory from the VirtualQuantity of every memory setting whose
		/// InstanceID contains the guest's SystemName; if several settings match one guest the last
		/// one read wins, and unmatched guests keep null, which UpdateAsset stores as DBNull.
		/// </summary>
		private static void ScanMemory(IScanningAsset asset, IReadOnlyCollection<PrineMex.Domain.HyperV.HyperVVmInfo> virtualMachines, System.Management.ManagementScope scope)
		{
			using (var managementObjects = new PrineMex.Utilities.ManagementObjectDisposer())
            {
                try
                {
                    foreach (var memorySetting in managementObjects.Get("SELECT VirtualQuantity, InstanceID FROM Msvm_MemorySettingData", scope,
								 PrineMex.Utilities.ManagementObjectDisposer.DefaultEnumerationSettings))
                    {
                        foreach (var virtualMachine in virtualMachines.Where(vm =>
									 memorySetting["InstanceID"].ToString().Contains(vm.SystemName)))
                        {
                            virtualMachine.TotalMemory = memorySetting["VirtualQuantity"].ToString();
                            Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, asset,
                                virtualMachine.Name + " has " + virtualMachine.TotalMemory + " memory");
                        }
                    }
                }
                catch (System.Management.ManagementException mex)
                {
                    LogManagementException(asset, mex, "Msvm_MemorySettingData");
                }
                catch (Exception ex)
                {
                    Logger.DBG(asset, ex);
                }
            }
        }
		/// <summary>
		/// Invalid namespace or class is treated as the feature being absent and logged at detail
		/// level; every other error goes to the debug log. In both cases the WMI error object is
		/// disposed.
		/// </summary>
		private static void LogManagementException(IScanningAsset asset, System.Management.ManagementException exception, string className)
		{
			var errorCode = exception.ErrorCode;
			var notAvailable = errorCode == System.Management.ManagementStatus.InvalidNamespace ||
					 errorCode == System.Management.ManagementStatus.InvalidClass;
			if (notAvailable)
            {
                Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, asset, exception, "Could not read " + className);
            }
			else
            {
                Logger.DBG(asset, exception, "Could not read " + className);
            }

            exception.ErrorInformation?.Dispose();
        }
		/// <summary>
		/// Loads the host's existing tblHyperVGuest rows, builds a parallel table from the scan,
		/// compares and writes them back, then records indirect scans and state changes per guest,
		/// then syncs each guest's network rows, and finally stores last-scan timings for the host
		/// and all linked guests.
		/// </summary>
		public void UpdateAsset(ScanningAsset hostScanningAsset, IDbConnection dbConnection,
			List<PrineMex.Domain.HyperV.HyperVVmInfo> hypervGuestVmsInfo, DateTime? startCurrentHyperScan)
		{
			// Seeded with the host's own id so the host also gets a last-scan record; guest ids
			// are added below without duplicates.
			var createdGuestAssetIds = new List<int> { hostScanningAsset.AssetIdNumeric };
			using (var rstOriginal = new DataTable())
            using (var guestAdapter = database.NewDbDataAdapter())
            using (var guestSelectCommand = guestAdapter.SelectCommand = database.NewDbCommand(
						 "select * from tblHyperVGuest where AssetID = @assetid", dbConnection))
            {
                database.AddParameterWithValue(guestAdapter.SelectCommand, "@assetid", hostScanningAsset.AssetIdNumeric);
                _ = guestAdapter.Fill(rstOriginal);
                // Set before cloning so the scanned table inherits it; new rows never fill
                // lastchanged and would otherwise break the column constraint.
                rstOriginal.Columns["lastchanged"].AllowDBNull = true;

                // Clone copies the schema only, giving an empty table whose rows line up column
                // for column with the loaded ones.
                using (var rstNewScan = rstOriginal.Clone())
                {
                    // Shared by every GetOrCreateGuestAsset call in this loop, so a MAC claimed by
                    // one guest is skipped for later guests; compared without case.
                    var macToExpectedInstanceId = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    var localDefinedInstanceIds = new HashSet<int>();
                    foreach (var hypervGuestVmInfo in hypervGuestVmsInfo)
                    {
                        var guestAsset =
                            GetOrCreateGuestAsset(hostScanningAsset, hypervGuestVmInfo, dbConnection, macToExpectedInstanceId,
                                out var localDefinedVm);
                        var newRow = rstNewScan.NewRow();
                        newRow["AssetID"] = hostScanningAsset.AssetIdNumeric;
                        newRow["Name"] = hypervGuestVmInfo.Name;
                        newRow["Enabledstate"] = hypervGuestVmInfo.Enabledstate;
                        newRow["Healthstate"] = hypervGuestVmInfo.Healthstate;
                        // A guest with no matching memory setting stores DBNull rather than an
                        // empty string.
                        newRow["Memory"] = hypervGuestVmInfo.TotalMemory == null
                            ? (object)DBNull.Value
                            : hypervGuestVmInfo.TotalMemory;
                        newRow["instanceID"] = hypervGuestVmInfo.SystemName;
                        // guestAsset is null when the VM asset type is excluded or when an
                        // echo-group-only guest has no asset to link; the row is then added
                        // without a GuestAssetId.
                        if (guestAsset != null)
                        {
                            newRow["GuestAssetId"] = guestAsset.Id;
                            if (!createdGuestAssetIds.Contains(guestAsset.Id))
                            {
                                createdGuestAssetIds.Add(guestAsset.Id);
                            }

                            // For a locally defined guest, the stored row gets the guest id first
                            // so it carries the same key values as the scanned row when the two
                            // tables are compared.
                            if (localDefinedVm)
                            {
                                localDefinedInstanceIds.Add(guestAsset.Id);
                                MarkRowWithGuestAssetId(rstOriginal, hostScanningAsset.AssetIdNumeric, hypervGuestVmInfo, guestAsset.Id);
                            }
                        }

                        rstNewScan.Rows.Add(newRow);
                    }

                    Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, hostScanningAsset,
                        $"{rstOriginal.Rows.Count} existing Vms, {rstNewScan.Rows.Count} scanned");
                    // Rows are matched on AssetID, Name and GuestAssetId; the loaded table is then
                    // written back by UpdateTable through the same adapter that filled it.
                    var compareModel = new CompareDataSetsModel
                    {
                        Section = "HYPERV",
                        RstOriginal = rstOriginal,
                        RstNewScan = rstNewScan,
                        Table = "tblHyperVGuest",
                        MyScanningAsset = hostScanningAsset,
                        SqlCon = dbConnection,
                        KeyColumns = new[] { "AssetID", "Name", "GuestAssetId" }
                    };
                    DatasetSynchronizer.CompareDataSets(compareModel);
                    DataTableUpdater.UpdateTable(guestAdapter, "WMItblHyperVGuest", rstOriginal, dbConnection, false, null);
                    using (var databaseContext = new PrineMex.DL.DatabaseContext(dbConnection))
                    {
                        foreach (DataRow rowNewScan in rstNewScan.Rows)
                        {
                            // DBNull turns into an empty string here, so rows without a linked
                            // guest asset are skipped.
                            if (string.IsNullOrEmpty(rowNewScan["GuestAssetId"].ToString()))
                            {
                                continue;
                            }

                            var guestAssetId = (int)rowNewScan["GuestAssetId"];
                            indirectScanRepository.AddOrUpdateAndSave(guestAssetId,
                                PrineMex.Domain.Enums.ScannedBy.HyperV, databaseContext);
                            // Locally defined guests get their indirect-scan record but are never
                            // set active by this scan.
                            if (localDefinedInstanceIds.Contains(guestAssetId))
                            {
                                continue;
                            }

                            if (scanConfig.MakeActiveIndirect(PrineMex.Domain.Enums.ScannedBy.HyperV, true))
                            {
                                Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail,
                                    "Setting asset as active through indirect scan.");
                                assetCustomManager.SetAssetCustomState(
                                    guestAssetId,
                                    PrineMex.Domain.Enums.AssetCustomStateEnum.Active,
                                    databaseContext);
                            }
                        }
                    }
                }
            }

            // Runs after the guest table has been written, because each guest's database id is
            // looked up by host id and InstanceID from the rows just saved.
            foreach (var hypervGuestVmInfo in hypervGuestVmsInfo)
            {
                using var rstOriginalOfNetworkAdaptersPerAsset = new DataTable();
                using var dbDataAdapterNetworkAdapters = database.NewDbDataAdapter();
                using var networkSelectCommand = dbDataAdapterNetworkAdapters.SelectCommand = database.NewDbCommand(
									 "select * from tblHyperVGuestNetwork where hypervguestid = @id", dbConnection);
                var selectIdOnSelectedResultSql = database.ExecuteScalar(dbConnection,
					"select hypervguestid from tblhypervguest where assetid = @assetid and InstanceID = @id",
					database.NewDBParameter("@assetid", hostScanningAsset.AssetIdNumeric),
					database.NewDBParameter("@id", hypervGuestVmInfo.SystemName));
                var selectedId = Utils.FixDbNullInt(selectIdOnSelectedResultSql);
                database.AddParameterWithValue(dbDataAdapterNetworkAdapters.SelectCommand, "@id", selectedId);
                _ = dbDataAdapterNetworkAdapters.Fill(rstOriginalOfNetworkAdaptersPerAsset);
                rstOriginalOfNetworkAdaptersPerAsset.Columns["lastchanged"].AllowDBNull = true;
                using var rstNewScanOfNetworkAdaptersPerAsset = rstOriginalOfNetworkAdaptersPerAsset.Clone();
                // The scanned network table holds exactly one row per MAC collected for the guest,
                // all pointing at the looked-up guest id.
                foreach (var macAddress in hypervGuestVmInfo.MacAddresses)
                {
                    var newRow = rstNewScanOfNetworkAdaptersPerAsset.NewRow();
                    newRow["HyperVGuestID"] = selectedId;
                    newRow["MacAddress"] = macAddress;
                    rstNewScanOfNetworkAdaptersPerAsset.Rows.Add(newRow);
                }

                DatasetSynchronizer.SyncTableRows("HYPERV", rstOriginalOfNetworkAdaptersPerAsset,
                    rstNewScanOfNetworkAdaptersPerAsset, "tblHyperVGuestNetwork",
                    hostScanningAsset, dbConnection);
                DataTableUpdater.UpdateTable(dbDataAdapterNetworkAdapters, "WMItblHyperVGuestNetwork",
					rstOriginalOfNetworkAdaptersPerAsset, dbConnection, false, null);
            }

            // All last-scan records for this scan are written through one context created here.
            using (var transverseDisposable = dbContextFactory.Create(dbConnection, 379, nameof(UpdateAsset),
						"C:\\Users\\circleci\\project\\Service\\HyperV\\HypervScanning.cs"))
			{
				SaveLastScans(createdGuestAssetIds, transverseDisposable, startCurrentHyperScan);
			}
		}
		/// <summary>
		/// Finds the first non-deleted stored row of this host that matches the guest, by instance
		/// id when the guest has one and by name otherwise, both compared without case, and fills
		/// its GuestAssetId only if empty; it stops at the first match either way.
		/// </summary>
		internal static void MarkRowWithGuestAssetId(DataTable rstOriginal, int assetId, PrineMex.Domain.HyperV.HyperVVmInfo hypervGuestVmInfo, int guestAssetId)
		{
			var hasIdentity = !string.IsNullOrEmpty(hypervGuestVmInfo.SystemName);
			foreach (DataRow row in rstOriginal.Rows)
			{
				// Reading fields of a deleted DataRow throws, so deleted rows are passed over
				// first.
				if (row.RowState == DataRowState.Deleted)
					continue;
				if (Convert.ToInt32(row["AssetID"]) != assetId)
					continue;
				var match = hasIdentity
					? string.Equals(row["instanceID"] as string, hypervGuestVmInfo.SystemName, StringComparison.OrdinalIgnoreCase)
					: string.Equals(row["Name"] as string, hypervGuestVmInfo.Name, StringComparison.OrdinalIgnoreCase);
				if (!match)
					continue;
				if (!string.IsNullOrEmpty(row["GuestAssetId"].ToString()))
					return;
				row["GuestAssetId"] = guestAssetId;
				return;
			}
		}
		/// <summary>
		/// Resolves the asset for one guest in a fixed order: echo-group exclusivity, then instance
		/// id, then MAC and AssetUnique matches, and only then creation of a new VM asset.
		/// isLocallyDefinedVm is true only on the exclusivity path, where the found asset is
		/// returned without being updated.
		/// </summary>
		internal Asset? GetOrCreateGuestAsset(IScanningAsset asset, PrineMex.Domain.HyperV.HyperVVmInfo hypervGuestVmInfo,
			IDbConnection dbConnection, Dictionary<string, string> macToExpectedInstanceId, out bool isLocallyDefinedVm)
		{
			isLocallyDefinedVm = false;
			using var transverseDisposable =
				dbContextFactory.Create(dbConnection, 420, "GetHyperVGuestAsset",
					"C:\\Users\\circleci\\project\\Service\\HyperV\\HypervScanning.cs");
			// Chooses the MAC and AssetUnique used by every later step and claims this guest's
			// acceptable MACs in the shared dictionary.
			SelectIdentity(hypervGuestVmInfo, transverseDisposable, macToExpectedInstanceId, out var macAddress, out var assetUnique);

            if (string.IsNullOrEmpty(hypervGuestVmInfo.SystemName))
            {
                Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Warning, asset,
                    $"Hyper-V guest '{hypervGuestVmInfo.Name}' has no InstanceId (SystemName); falling back to MAC-only identity.");
            }

            // On this path the asset is looked up by instance id first and by the host id reported
            // by the check second; MACs are still marked as seen, but no asset fields are changed.
            if (this.echoGroupManager.IsExclusiveToLsAgent(assetUnique, string.Empty, macAddress,
					transverseDisposable, out var reason, out var existingHost))
			{
				isLocallyDefinedVm = true;
				int? guestAssetId = null;
				if (!string.IsNullOrEmpty(hypervGuestVmInfo.SystemName))
				{
					guestAssetId = this.hyperVGuestManager.GetGuestAssetIdByInstanceId(hypervGuestVmInfo.SystemName,
							transverseDisposable);
				}
				guestAssetId = guestAssetId ?? existingHost;
				var existingAsset = guestAssetId != null ? this.assetManager.GetAsset(guestAssetId.Value, transverseDisposable) : null;
                Logger.LogSection(LogSection.AGENT_SCANNERS, LogLevel.Detail, asset,
						existingAsset != null
							? $"Hyper-V guest '{hypervGuestVmInfo.Name}' is LsAgent-only ({reason}); keeping its asset link and skipping the inventory save."
							: $"Hyper-V scan skipped for guest '{hypervGuestVmInfo.Name}' (LsAgent only: {reason}): no asset to link to.");
				if (hypervGuestVmInfo.MacAddresses != null)
					assetMacAddressManager.MarkLastSeenByScanType(hypervGuestVmInfo.MacAddresses, PrineMex.Domain.Enums.ScannedBy.HyperV, true, transverseDisposable);
				return existingAsset;
			}

			// A new or updated guest takes the host asset's location, or 0 when the host asset is
			// not found.
			var locationId = this.assetManager.GetAsset(asset.AssetIdNumeric, transverseDisposable)?.LocationID ?? 0;
			decimal? memory = null;
			// A value that does not parse leaves memory null; "4096" gives 4096.
			if (!string.IsNullOrEmpty(hypervGuestVmInfo.TotalMemory) &&
				decimal.TryParse(hypervGuestVmInfo.TotalMemory, out var parsedMemory))
			{
				memory = parsedMemory;
			}

			if (hypervGuestVmInfo.MacAddresses != null)
				assetMacAddressManager.MarkLastSeenByScanType(hypervGuestVmInfo.MacAddresses, PrineMex.Domain.Enums.ScannedBy.HyperV, true, transverseDisposable);

			if (!string.IsNullOrEmpty(hypervGuestVmInfo.SystemName))
			{
				// An existing link from this instance id to a guest asset wins over any MAC match.
				var instanceMatched = hyperVGuestManager.GetGuestAssetIdByInstanceId(hypervGuestVmInfo.SystemName, transverseDisposable);
				if (instanceMatched != null)
				{
					var existing = assetManager.GetAsset(instanceMatched.Value, transverseDisposable);
					if (existing != null)
					{
						return UpdateGuestAsset(hypervGuestVmInfo, existing, macAddress, assetUnique, locationId, memory,
							transverseDisposable);
					}
				}
			}

			if (hypervGuestVmInfo.MacAddresses != null)
			{
				var macMatched = FindGuestAssetByMac(hypervGuestVmInfo, assetUnique, macAddress, locationId, memory,
					macToExpectedInstanceId, transverseDisposable);
				if (macMatched != null)
				{
					return macMatched;
				}
			}

			// A non-null result means VM assets are excluded, so no new asset is created, although
			// matches found above were already updated.
			var excludedAssetType = scanConfig.TsysAssetTypeExclude.GetData((int)PrineMex.Utilities.BaseClasses.AssetTypes.VM);
			if (excludedAssetType != null)
			{
				return null;
			}

			var assetToAddHyperV = new PrineMex.Domain.Asset
			{
				AssetName = hypervGuestVmInfo.Name,
				Firstseen = asset.LoggedOn,
				Mac = macAddress,
				AssetUnique = assetUnique,
				LocationID = locationId,
				Memory = memory,
				Assettype = PrineMex.Utilities.BaseClasses.AssetTypes.VM,
				Scanserver = scanConfig.ThisServer,
				ScannedBy = PrineMex.Domain.Enums.ScannedBy.HyperV,
			};
			// Last seen and last tried are only stamped when configuration allows it for indirect
			// Hyper-V scans.
			if (scanConfig.SetLastSeenForIndirectScans(PrineMex.Domain.Enums.ScannedBy.HyperV))
			{
				var databaseDateTime = dateTimeService.GetDatabaseDateTime();
				assetToAddHyperV.Lastseen = databaseDateTime;
				assetToAddHyperV.Lasttried = databaseDateTime;
			}

			return assetManager.AddAndSaveHyperV(transverseDisposable, assetToAddHyperV, "Microsoft Corporation", "Virtual Machine");
		}
		/// <summary>
		/// Walks the guest's MACs in order and skips nulls, blacklisted addresses, MACs already
		/// claimed by another instance this run, and MACs whose guest asset is linked to a
		/// different instance. Every accepted MAC is claimed for this instance; the first accepted
		/// one becomes both the MAC and the AssetUnique.
		/// </summary>
		private void SelectIdentity(PrineMex.Domain.HyperV.HyperVVmInfo hypervGuestVmInfo, IDbContext dbContext,
			Dictionary<string, string> macToExpectedInstanceId, out string? selectedMacAddress, out string selectedAssetUnique)
		{
			var instanceId = hypervGuestVmInfo.SystemName;
			string? chosenMac = null;
			if (hypervGuestVmInfo.MacAddresses != null)
			{
				foreach (var hypervGuestNicAddress in hypervGuestVmInfo.MacAddresses)
				{
					if (hypervGuestNicAddress == null)
						continue;
					if (scanConfig.MacAddressBlackListFilter.IsMatch(hypervGuestNicAddress))
						continue;
					if (macToExpectedInstanceId.TryGetValue(hypervGuestNicAddress, out var claimedInstanceId)
						&& claimedInstanceId != instanceId)
						continue;
					var macHostAsset = this.assetManager.GetHyperVGuestAssetByMac(hypervGuestNicAddress, dbContext);
					if (macHostAsset != null && this.hyperVGuestManager.IsGuestAssetLinkedToDifferentInstance(macHostAsset.Id, instanceId, dbContext))
					{
						continue;
					}

					macToExpectedInstanceId[hypervGuestNicAddress] = instanceId;
					if (chosenMac == null)
					{
						chosenMac = hypervGuestNicAddress;
					}
				}
			}

			if (chosenMac != null)
			{
				selectedMacAddress = chosenMac;
				selectedAssetUnique = chosenMac;
				return;
			}

			// With no accepted MAC the first raw address is used even if it was skipped above, or
			// empty when there is none, and the instance id becomes the AssetUnique. For MACs [A
			// blacklisted] the result is MAC A with the SystemName as unique; for [A blacklisted,
			// B] both outputs are B.
			selectedMacAddress = hypervGuestVmInfo.MacAddresses != null && hypervGuestVmInfo.MacAddresses.Count > 0
				? hypervGuestVmInfo.MacAddresses[0]
				: string.Empty;
			selectedAssetUnique = instanceId;
		}
		/// <summary>
		/// Callers pass a guest whose MacAddresses is not null. The first acceptable MAC that maps
		/// to an asset not linked to another instance decides the match; if none does, an asset
		/// whose AssetUnique equals the instance id is tried, and otherwise null is returned.
		/// </summary>
		private Asset? FindGuestAssetByMac(PrineMex.Domain.HyperV.HyperVVmInfo hypervGuestVmInfo, string selectedAssetUnique,
			string? selectedMacAddress, int hostLocationId, decimal? memory, Dictionary<string, string> macToExpectedInstanceId,
			IDbContext dbContext)
		{
			foreach (var hypervGuestNicAddress in hypervGuestVmInfo.MacAddresses)
			{
				if (this.scanConfig.MacAddressBlackListFilter.IsMatch(hypervGuestNicAddress))
					continue;
				if (macToExpectedInstanceId.TryGetValue(hypervGuestNicAddress, out var claimedInstanceId)
					&& claimedInstanceId != hypervGuestVmInfo.SystemName)
				{
					continue;
				}

				// A Hyper-V guest asset holding the MAC is preferred; any asset with that MAC is
				// the fallback.
				var existing = assetManager.GetHyperVGuestAssetByMac(hypervGuestNicAddress, dbContext) ??
							   assetManager.GetAssetByMacAddress(hypervGuestNicAddress, dbContext);
				if (existing == null || hyperVGuestManager.IsGuestAssetLinkedToDifferentInstance(
						existing.Id, hypervGuestVmInfo.SystemName, dbContext))
				{
					continue;
				}

				// The MAC is registered to the matched asset only when it is not all zero and no
				// asset holds it yet.
				if (!MacAddressHelper.IsZeroMac(hypervGuestNicAddress) && this.assetMacAddressManager.GetAllAssetIdsByMacAddress(hypervGuestNicAddress, dbContext).Count <= 0)
				{
					var assetMacAddress = new PrineMex.Domain.AssetMacAddress
					{
						AssetID = existing.Id,
						LastChanged = this.dateTimeService.GetDatabaseDateTime(),
						Mac = hypervGuestNicAddress,
					};
					this.assetMacAddressManager.CreateMacAddress(assetMacAddress, PrineMex.Domain.Enums.ScannedBy.HyperV, dbContext);
				}

				return UpdateGuestAsset(hypervGuestVmInfo, existing, selectedMacAddress, selectedAssetUnique, hostLocationId,
					memory, dbContext);
			}

			var existingByAssetUnique = this.assetManager.GetAssetByAssetUnique(hypervGuestVmInfo.SystemName, dbContext);
			if (existingByAssetUnique != null)
			{
				return UpdateGuestAsset(hypervGuestVmInfo, existingByAssetUnique, selectedMacAddress, selectedAssetUnique,
					hostLocationId, memory, dbContext);
			}

			return null;
		}
		/// <summary>
		/// Only VM-type assets get their name (unless locked), MAC, AssetUnique and location
		/// overwritten; any other matched asset keeps those and only gets memory, scan server, the
		/// MAC record, custom data and the HyperV scanner flag.
		/// </summary>
		private Asset UpdateGuestAsset(PrineMex.Domain.HyperV.HyperVVmInfo hypervGuestVmInfo, Asset asset,
			string? macAddress, string assetUnique, int locationId, decimal? memory, IDbContext dbContext)
		{
			if (asset.Assettype == PrineMex.Utilities.BaseClasses.AssetTypes.VM)
			{
				if (asset.AssetNameLock == null || !asset.AssetNameLock.Value)
				{
					asset.AssetName = hypervGuestVmInfo.Name;
				}
				asset.Mac = macAddress;
				asset.AssetUnique = assetUnique;
				asset.LocationID = locationId;
			}
			asset.Memory = memory;
			asset.Scanserver = this.scanConfig.ThisServer;
			AddMacAddress(asset, macAddress);
			// With no custom record, a default one is created when no asset holds this MAC;
			// otherwise the custom record of the first asset holding it is reused.
			var assetCustom = asset.AssetCustom?.FirstOrDefault();
			if (assetCustom == null)
			{
				var existingAssetIdsWithSameMacAddress = this.assetMacAddressManager.GetAllAssetIdsByMacAddress(macAddress, dbContext);
				if (existingAssetIdsWithSameMacAddress.Count == 0)
				{
					assetCustom = new AssetCustom
					{
						Manufacturer = "Microsoft Corporation",
						Model = "Virtual Machine",
						State = 1,
					};
				}
				else
				{
					assetCustom = this.assetCustomManager.GetAssetCustomByAssetId(existingAssetIdsWithSameMacAddress[0], dbContext);
				}

				asset.AssetCustom = new List<AssetCustom> { assetCustom };
			}

			UpdateAssetCustom(assetCustom);
			// ORed in so flags set by other scanners stay on the asset.
			asset.ScannedBy |= PrineMex.Domain.Enums.ScannedBy.HyperV;
			if (this.scanConfig.SetLastSeenForIndirectScans(PrineMex.Domain.Enums.ScannedBy.HyperV))
			{
				var databaseDateTime = this.dateTimeService.GetDatabaseDateTime();
				asset.Lastseen = databaseDateTime;
				asset.Lasttried = databaseDateTime;
			}

			this.assetManager.UpdateAndSave(asset, dbContext);
			return asset;
		}
		/// <summary>
		/// Moves the state from 2 to 1 only when indirect activation and a state change on rescan
		/// are both allowed, and overwrites manufacturer and model unless each is locked.
		/// Lastchanged is stamped whenever an unlocked field is written, even if the value did not
		/// change.
		/// </summary>
		private void UpdateAssetCustom(AssetCustom? assetCustom)
		{
			if (assetCustom == null)
			{
				return;
			}

            var databaseDateTime = this.dateTimeService.GetDatabaseDateTime();
            if (this.scanConfig.MakeActiveIndirect(PrineMex.Domain.Enums.ScannedBy.HyperV, true) &&
				assetCustom.State == 2 &&
                this.scanConfig.CanChangeStateOnRescan(assetCustom.State))
            {
                assetCustom.State = 1;
                assetCustom.Lastchanged = databaseDateTime;
            }

            if (assetCustom.ManufacturerLock == null || !assetCustom.ManufacturerLock.Value)
            {
                assetCustom.Manufacturer = "Microsoft Corporation";
                assetCustom.Lastchanged = databaseDateTime;
            }

            if (assetCustom.ModelLock == null || !assetCustom.ModelLock.Value)
            {
                assetCustom.Model = "Virtual Machine";
                assetCustom.Lastchanged = databaseDateTime;
            }
        }
		/// <summary>
		/// Skips blank or all-zero addresses; when the asset already has a record with the same
		/// asset id and MAC, compared by exact case, that record's LastChanged is refreshed,
		/// otherwise a new record flagged as found by HyperV is appended.
		/// </summary>
		private void AddMacAddress(Asset asset, string? macAddress)
		{
			if (string.IsNullOrWhiteSpace(macAddress) || MacAddressHelper.IsZeroMac(macAddress))
				return;
			var assetMacAddress = new PrineMex.Domain.AssetMacAddress
			{
				AssetID = asset.Id,
                LastChanged = dateTimeService.GetDatabaseDateTime(),
                Mac = macAddress,
                FoundByLastScanTypeBitmask = PrineMex.Domain.Enums.ScannedBy.HyperV,
			};
			var alreadyAdded = false;
			foreach (var item in asset.AssetMacAddresses)
			{
				if (item == null)
				{
					continue;
				}

				if (assetMacAddress.AssetID == item.AssetID && assetMacAddress.Mac == item.Mac)
				{
					alreadyAdded = true;
					item.LastChanged = this.dateTimeService.GetDatabaseDateTime();
				}
			}
			if (alreadyAdded == false)
			{
				asset.AssetMacAddresses.Add(assetMacAddress);
			}
		}
		/// <summary>
		/// Splits the first 12 characters into six pairs at offsets 0, 2, 4, 6, 8 and 10 and joins
		/// them with colons; characters beyond 12 are ignored.
		/// </summary>
		internal static string FormatMacAddress(string s)
		{
			var returnValue = string.Empty;
			try
			{
				var listOfFormattedUsMacAddress = new StringBuilder();
				for (var i = 0; i <= 10; i = i + 2)
				{
					listOfFormattedUsMacAddress.Append($"{s.AsSpan(i, 2)}:");
				}

				returnValue = listOfFormattedUsMacAddress.ToString().TrimEnd(':');
			}
			catch (Exception ex)
			{
                returnValue = "Error retrieving value";
                Logger.Info(ex, "Error during design mac address");
            }

            return returnValue;
		}
		/// <summary>
		/// Writes one last-scan record per asset with the same timestamp and duration; nothing is
		/// written when there is no start time or the list is empty.
		/// </summary>
		private void SaveLastScans(List<int> assetIds, IDbContext dbContext, DateTime? startCurrentHyperScan)
		{
			if (startCurrentHyperScan == null || assetIds.Count <= 0)
			{
				return;
			}

			var scanDateTime = dateTimeService.GetDatabaseDateTime();
			// Duration in seconds from the scan start, for example a start at 10:00:00 and now at
			// 10:00:42.5 gives 42.5.
			var scantime = Convert.ToDecimal(scanDateTime.Subtract(startCurrentHyperScan.Value).TotalSeconds);
			foreach (var assetId in assetIds)
			{
				// Any existing record of the Hyper-V scan-time type is removed first, so each
				// asset keeps a single one.
				var existingLastScan = GetLastScanRepository().GetLastScanByAssetIdAndCode(assetId, PrineMex.Domain.Enums.WaitTimeType.HypScantime, dbContext);
				if (existingLastScan != null)
				{
					GetLastScanRepository().RemoveAndSave(existingLastScan, dbContext);
				}
				var newLastScan =
					new PrineMex.Domain.LastScan
					{
						AssetID = assetId,
						CFGcode = 85,
						Lasttime = scanDateTime,
						Scantime = scantime,
					};
				GetLastScanRepository().AddAndSave(newLastScan, dbContext);
			}
		}
	}
}
