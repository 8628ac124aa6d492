using System.Management;
using Miletra.IScanning.MsStore;
using PrineMex.Domain.MsStore;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;

namespace Miletra.Scanning.Windows.MsStore;

/// <summary>
/// The MS Store apps of a Windows computer from its registry, through the registry provider of the WMI connection (a computer the
/// service scans, or the agent's own): the packages of the logged-on user's package repository (one key per package full name in
/// the user's classes hive), and whether a package is still on the computer (the machine's package repository).
/// </summary>
public class MsStoreScanningManager : IMsStoreScanningManager
{
    private const string UserPackagesKey = @"{0}_Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppModel\Repository\Packages";
    private const string MachinePackagesKey = @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppModel\PackageRepository\Packages";

    /// <summary>The logged-on user's packages; NoMsStoreApps when there are none (or no user is logged on).</summary>
    public MsStoreScanOutcome ScanMsStoreApps(ManagementScope omsWMI, ConnectionOptions options, string loggedOnUserSID, Action<string> log)
    {
        var results = new List<MsStoreScanResult>();
        if (string.IsNullOrEmpty(loggedOnUserSID))
            log?.Invoke("No logged-on user: no MS Store apps read");
        else
        {
            var key = string.Format(UserPackagesKey, loggedOnUserSID);
            foreach (string package in WmiUtils.GetRegistryKeysWithWmi(key, omsWMI, options, RegHive.HKEY_USERS, false))
            {
                // Name_Version_Architecture_ResourceId_PublisherId
                var parts = package.Split('_');
                if (parts.Length != 5)
                    continue;
                var displayName = WmiUtils.GetRegistryValueWithWmi($@"{key}\{package}", "DisplayName", omsWMI, options, RegHive.HKEY_USERS, true);
                results.Add(new MsStoreScanResult
                {
                    PackageFullName = package, Version = parts[1], Architecture = parts[2], PublisherId = parts[4],
                    DisplayName = string.IsNullOrWhiteSpace(displayName) || displayName.StartsWith('@') ? parts[0] : displayName,
                    InstallLocation = WmiUtils.GetRegistryValueWithWmi($@"{key}\{package}", "PackageRootFolder", omsWMI, options, RegHive.HKEY_USERS, true),
                });
            }
            log?.Invoke($"{results.Count} MS Store packages of {loggedOnUserSID}");
        }
        return new MsStoreScanOutcome { Results = results, Status = results.Count == 0 ? MsStoreScanStatus.NoMsStoreApps : MsStoreScanStatus.Observed };
    }

    /// <summary>The packages (folder names under WindowsApps) no longer in the machine's package repository, as Uninstalled; null when
    /// the repository could not be read.</summary>
    public Dictionary<string, MsStorePackageState> GetPackageStates(ManagementScope omsWMI, ConnectionOptions options, List<string> packageDirNames, Action<string> log)
    {
        var installed = WmiUtils.GetRegistryKeysWithWmi(MachinePackagesKey, omsWMI, options, RegHive.HKEY_LOCAL_MACHINE, false).Cast<string>().ToHashSet(StringComparer.OrdinalIgnoreCase);
        if (installed.Count == 0)
        {
            // no repository read: nothing is known to be uninstalled
            log?.Invoke("The machine's package repository was not read");
            return null;
        }
        var states = packageDirNames.Where(name => !installed.Contains(name)).ToDictionary(name => name, _ => MsStorePackageState.Uninstalled, StringComparer.OrdinalIgnoreCase);
        log?.Invoke($"{states.Count} of {packageDirNames.Count} MS Store packages uninstalled");
        return states;
    }
}
