/*
 * Fills in keyboard layouts that the database does not know yet, reading each layout's display
 * text and file name from the scanned machine's registry. It also starts the firewall rule scan
 * and wraps the initial WMI access check. The layout step opens its own DatabaseContext on the
 * caller's connection. Any exception inside that step is logged and ends the step without failing
 * the scan.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.DL;
using PrineMex.Domain.Keyboard;
using PrineMex.Domain.Registry;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;

internal sealed partial class ComputerScanner : PrineMex.Interfaces.IComputerScanning {
    private void AddMissingKeyboardLayouts(ScanningAsset scanningAsset, IDbConnection connection) {
        try {
            using (var context = new DatabaseContext(connection)) {
                // The identifiers of the stored layouts are passed to GetMissingLayouts as the set
                // that is already known.
                IEnumerable<string> knownLayouts = keyboardLayoutRepository.GetAllAsNoTracking(context).Select(layout => layout.Identifier);
                foreach (string layoutId in keyboardRepository.GetMissingLayouts(context, knownLayouts)) {
                    // Null or empty identifiers are skipped, because they cannot form a registry
                    // key for the lookups below.
                    if (string.IsNullOrEmpty(layoutId)) {
                        continue;
                    }
                    RegistryValue textValue = RegistryValues.KeyboardLayout(layoutId, "Layout Text");
                    string displayName = registryScanning.GetRemoteVariable(scanningAsset, textValue.RegHive, textValue.Key, textValue.Value);
                    RegistryValue fileValue = RegistryValues.KeyboardLayout(layoutId, "Layout File");
                    // Only the part before the first dot is kept, so a value such as kbdus.dll is
                    // stored as kbdus.
                    string fileName = registryScanning.GetRemoteVariable(scanningAsset, fileValue.RegHive, fileValue.Key, fileValue.Value).Split('.')[0];
                    // Each layout is saved on its own, so layouts added before a failure stay
                    // stored.
                    keyboardLayoutRepository.AddAndSave(new KeyboardLayout { Identifier = layoutId, DisplayName = displayName, FileName = fileName }, context);
                }
            }
        } catch (Exception ex) {
            // A failure is logged against the asset, and the layouts after the failing one are
            // left unadded.
            Logger.Info(scanningAsset, ex, "Error when adding missing keyboard layout(s)");
        }
    }

    private void ScanFirewallRules(ScanningAsset scanningAsset, IDbConnection connection) {
        // Skipped once the asset is flagged to stop scanning.
        if (!scanningAsset.StopScanning) {
            firewallScanner.LsFirewallRules(scanningAsset, "FIREWALLRULES", connection);
        }
    }

    private bool IsWmiAccessAllowed(IScanningAsset scanningAsset) {
        return CheckWMIInitialAccessOK(scanningAsset);
    }

    internal struct BestRouteInfo {
        internal int Value;
    }
}
