/*
 * Scans one asset's firewall rules and syncs them into tblFirewallRule. LsFirewallRules first
 * loads the asset's stored rows. It then has the firewall manager fill an empty copy of that
 * table's schema with the current rules. The two tables are compared on AssetId and KeyName, and
 * rstOriginal is saved back through the same adapter that loaded it. Any exception in these steps
 * goes to the scanning core's connection-error handler, and the last-scan time is then recorded
 * anyway.
 */
using System;
using System.Collections.Generic;
using System.Data;
using log4net;
using Miletra.IScanning.Windows.FirewallScanning;
using Miletra.Scanning.Extensions;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Database;
using PrineMex.Interfaces;

namespace PrineMex
{
    public sealed class FirewallScanning : Interfaces.IFirewallScanning
    {
        private readonly IDB _db;
        private readonly IScanningBase _scanningCore;
        private readonly IDateTimeService _dateTimeService;
        private readonly IFirewallManager _firewallManager;

        /// <summary>
        /// The comparison matches a scanned rule to a stored row by this pair, so two rules with
        /// the same KeyName on one asset count as the same row.
        /// </summary>
        internal static readonly IList<string> KeyColumns = new List<string> { "AssetId", "KeyName" }.AsReadOnly();

        public FirewallScanning(IDB db, IScanningBase scanningCore, IDateTimeService dateTimeService, IFirewallManager firewallManager)
        {
            _db = db;
            _scanningCore = scanningCore;
            _dateTimeService = dateTimeService;
            _firewallManager = firewallManager;
        }

        public void LsFirewallRules(ScanningAsset myScanningAsset, string section, IDbConnection sqlcon)
        {
            // If the asset is not due for this section, nothing is read or written and the
            // last-scan time stays unchanged.
            if (!myScanningAsset.OkToScan(section))
                return;

            // The start time comes from the database clock and is later stored as the section's
            // last-scan time.
            DateTime start = _dateTimeService.GetDatabaseDateTime();
            try
            {
                using (DataTable rstOriginal = new())
                using (var adapter = _db.NewDbDataAdapter())
                {
                    const string query = "SELECT * FROM tblFirewallRule WHERE AssetID = @AssetId";
                    adapter.SelectCommand = _db.NewDbCommand(query, sqlcon);
                    _db.AddParameterWithValue(adapter.SelectCommand, "@AssetId", myScanningAsset.AssetID);
                    adapter.Fill(rstOriginal);
                    // Clone copies only the columns, so the scan fills a table shaped exactly like
                    // the stored rows but starting empty.
                    using (var rstNewScan = rstOriginal.Clone())
                    {
                        _firewallManager.GetFirewallRules(myScanningAsset, rstNewScan);
                        Logger.LogSection(LogSection.FirewallScanning, LogLevel.Debug, myScanningAsset,
                            "Comparing firewall rules to data in db");
                        CompareDatasetsResult result = DatasetSynchronizer.CompareDataSets(new CompareDataSetsModel(){
                            Section = section,
                            RstOriginal = rstOriginal,
                            RstNewScan = rstNewScan,
                            Table = "tblFirewallRule",
                            MyScanningAsset = myScanningAsset,
                            SqlCon = sqlcon,
                            KeyColumns = KeyColumns
                        });
                        Logger.LogSection(LogSection.FirewallScanning, LogLevel.Debug, result.ToDebugString("tblFirewallRule"));
                        Logger.LogSection(LogSection.FirewallScanning, LogLevel.Debug, $"Saving firewall rules changes");
                        // This saves rstOriginal, not rstNewScan, through the adapter whose select
                        // command filled it, so only changes made to rstOriginal during the
                        // comparison reach the database.
                        DataTableUpdater.UpdateTable(adapter, section, rstOriginal, sqlcon, false, null);
                    }
                }
            }
            catch (Exception ex)
            {
                _scanningCore.HandleConnectionError(ex, myScanningAsset, section, sqlcon);
            }
            // This runs after the catch as well, so a failed scan that the handler absorbs still
            // records a last-scan time.
            myScanningAsset.UpdateLastScan(section, start, sqlcon, _db);
            Logger.LogSection(LogSection.FirewallScanning, LogLevel.Debug, myScanningAsset,
                $"Firewall scanning has completed in {(DateTime.Now.Subtract(start).TotalSeconds)} seconds");
        }
    }
}
