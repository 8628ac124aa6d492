/*
 * Fills in per-asset details during a scan by reading values from the remote machine's registry
 * and storing them in the database. retrieveCustomUpn looks up the logged-on user's UPN in the
 * identity store cache, keyed by the user's SID, and then writes the result to tblAssets.
 * updateMissingKeyboardLayoutNames asks the keyboard repository for layout identifiers that have
 * no stored entry, reads each one's display text and file name remotely, and saves a new layout
 * record. updateFirewallStatus hands firewall rule scanning to firewallScanning unless scanning
 * has been stopped.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Versioning;
using PrineMex.Interfaces;
using PrineMex.BL;
using PrineMex.BL.ServiceCommands;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.CertificateScanning;
using PrineMex.Domain.Keyboard;
using PrineMex.Domain.Registry;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Logging;
using PrineMex.IDL.Keyboard;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Diagnostics;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;

namespace PrineMex.Implementation;

internal sealed partial class ComputerScanning : IComputerScanning {
    private void retrieveCustomUpn(ScanningAsset asset, IDbConnection asCon)
    {
        // Reset first so that, when no SID is known, an empty value is written instead of a UPN
        // left over from an earlier scan.
        asset.UserUpn = string.Empty;
        if (!string.IsNullOrEmpty(asset.LoggedOnUserSID)) {
            Logger.LogSection(LogSection.RemoteCmd, LogLevel.Debug, asset,
                              "Getting user's UPN using SID");

            asset.UserUpn = registryScanning.GetRemoteVariable(asset, RegHive.HKLM,
                                                               @"SOFTWARE\Microsoft\IdentityStore\Cache\" +
                                                               asset.LoggedOnUserSID +
                                                               @"\IdentityCache\" +
                                                               asset.LoggedOnUserSID,
                                                               @"UserName");
            // The remote lookup can return the text "not found"; it is treated like an empty
            // result so that text is never stored as a UPN.
            if (string.IsNullOrEmpty(asset.UserUpn) ||
                asset.UserUpn.Equals("not found", StringComparison.InvariantCultureIgnoreCase)) {
                asset.UserUpn = string.Empty;
            } else {
                Logger.LogSection(LogSection.RemoteCmd, LogLevel.Debug, asset,
                                  "Retrieved user's UPN: " + asset.UserUpn);
            }
        }

        // Runs whether or not a UPN was found, so the column is cleared rather than keeping an
        // older value.
        database.ExecuteNonQuery(asCon, "UPDATE tblAssets SET UserUpn = @UserUpn WHERE AssetID = @AssetId", database.NewDBParameter("@AssetId", asset.AssetIdNumeric),
                                 database.NewDBParameter("@UserUpn", asset.UserUpn));
    }

    private void updateMissingKeyboardLayoutNames(ScanningAsset asset, IDbConnection connection)
    {
        try {
            using var context = new DatabaseContext(connection);
            // The identifiers already stored are passed on, so the repository can report which
            // layouts still lack a record.
            var existingLayouts = keyboardLayoutRepository.GetAllAsNoTracking(context).Select(id => id.Identifier);
            var missingLayouts  = keyboardRepository.GetMissingLayouts(context, existingLayouts);
            foreach (var layout in missingLayouts) {
                // No record is added for an empty identifier.
                if(string.IsNullOrEmpty(layout))
                    continue;

                var registryDisplayValue  = RegistryValues.KeyboardLayout(layout, "Layout Text");
                var displayName           = registryScanning.GetRemoteVariable(asset, registryDisplayValue.RegHive, registryDisplayValue.Key, registryDisplayValue.Value);
                var registryFileNameValue = RegistryValues.KeyboardLayout(layout, "Layout File");
                // Keeps only the part before the first dot, so "kbdus.dll" becomes "kbdus"; a
                // value with no dot is kept whole.
                var filename              = registryScanning.GetRemoteVariable(asset, registryFileNameValue.RegHive, registryFileNameValue.Key, registryFileNameValue.Value).Split('.')[0];
                // Each layout is saved as soon as it is read, so records saved before a later
                // failure remain stored.
                keyboardLayoutRepository.AddAndSave(new() {
                                                              Identifier  = layout,
                                                              DisplayName = displayName,
                                                              FileName    = filename
                                                          }, context);
            }
        } catch (Exception ex) {
            // Errors are logged at info level and not rethrown, so a layout failure does not end
            // the rest of the scan.
            Logger.Info(asset, ex, "Error when adding missing keyboard layout(s)");
        }
    }

    private void updateFirewallStatus(ScanningAsset asset, IDbConnection connection) {
        // A stop request set earlier in the scan skips the firewall rule work.
        if (asset.StopScanning)
            return;

        firewallScanning.LsFirewallRules(asset, "FIREWALLRULES", connection);
    }
}
