/*
 * Records three scan results for one asset over an open database connection. It looks up the
 * logged-on user's UPN in the remote registry's identity cache and writes it to tblAssets. It
 * finds keyboard layouts the database lacks and adds each one, reading its display name and file
 * name from the remote registry. It hands firewall-rule scanning to another component, which is
 * skipped once the asset is marked to stop scanning.
 */
using System;
using System.Data;
using System.Linq;
using PrineMex.Interfaces;
using PrineMex.DL;
using PrineMex.Domain.Keyboard;
using PrineMex.Domain.Registry;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
// ReSharper disable PossibleNullReferenceException
// ReSharper disable UnusedVariable
// ReSharper disable AssignNullToNotNullAttribute

namespace PrineMex.Implementation.Core.Scanning;

internal sealed partial class ComputerScanning : IComputerScanning
{
    void UserUPN(ScanningAsset a, IDbConnection conn)
    {
        // The reset means the UPDATE below writes an empty UPN when there is no SID or the lookup
        // fails, clearing any earlier value.
        a.UserUpn = string.Empty;
        if (!string.IsNullOrEmpty(a.LoggedOnUserSID))
        {
            Logger.LogSection(LogSection.ScanningAsset_LS_USER_UPN, LogLevel.Debug, a, "Getting user's UPN using SID");
            a.UserUpn = fxm.GetRemoteVariable(a, RegHive.HKEY_LOCAL_MACHINE, "SOFTWARE\\Microsoft\\IdentityStore\\Cache\\" + a.LoggedOnUserSID + "\\IdentityCache\\" + a.LoggedOnUserSID, "UserName");
            // A "not found" reply, in any letter case, is treated like an empty result.
            if (string.IsNullOrEmpty(a.UserUpn) || a.UserUpn.Equals("not found", StringComparison.InvariantCultureIgnoreCase))
            {
                a.UserUpn = string.Empty;
            }
            else
            {
                Logger.LogSection(LogSection.ScanningAsset_LS_USER_UPN, LogLevel.Debug, a, "Retrieved user's UPN: " + a.UserUpn);
            }
        }

        // This runs even when no SID was available, so the stored UPN always matches the result of
        // this scan.
        fxi.ExecuteNonQuery(conn, "UPDATE tblAssets SET UserUpn = @UserUpn WHERE AssetID = @AssetId", fxi.NewDBParameter("@AssetId", a.AssetIdNumeric), fxi.NewDBParameter("@UserUpn", a.UserUpn));
    }
    
    void CheckMissingKeyboardLayouts(ScanningAsset a, IDbConnection conn)
    {
        try
        {
            using var dbCtx = new DatabaseContext(conn);
            var customerKeyboardLayouts = fyz.GetAllAsNoTracking(dbCtx).Select(x => x.Identifier);
            var missingKeyboardLayouts = fza.GetMissingLayouts(dbCtx, customerKeyboardLayouts);
            foreach (var missingKeyboardLayout in missingKeyboardLayouts)
            {
                if (string.IsNullOrEmpty(missingKeyboardLayout)) continue;

                var regHive = RegistryValues.KeyboardLayout(missingKeyboardLayout, "Layout Text");
                var displayName = fxm.GetRemoteVariable(a, regHive.RegHive, regHive.Key, regHive.Value); 
                var layoutFileRegHive = RegistryValues.KeyboardLayout(missingKeyboardLayout, "Layout File");
                // Keeps the text before the first dot, so "kbdus.dll" becomes "kbdus"; a value
                // with no dot is kept whole.
                var fileName = fxm.GetRemoteVariable(a, layoutFileRegHive.RegHive, layoutFileRegHive.Key, layoutFileRegHive.Value).Split('.')[0];
                
                fyz.AddAndSave(new KeyboardLayout() {Identifier = missingKeyboardLayout, DisplayName = displayName, FileName = fileName}, dbCtx);
            }
        }
        catch (Exception e)
        {
            // Errors are logged and not rethrown, so a failure here does not stop the rest of the
            // asset's scan.
            Logger.Info(a, e, "Error when adding missing keyboard layout(s)");
        }
    }

    void ScanFirewallRules(ScanningAsset a, IDbConnection conn)
    {
        if (!a.StopScanning)
        {
            fys.LsFirewallRules(a, "FIREWALLRULES", conn);
        }
    }
}
