// The install folders as the setup registers them in the registry (read through stubs/WindowsHost).
using Miletra.Stubs.WindowsHost;

namespace Miletra.GatherLogs.Util
{
    internal class RegistryMethods
    {
        private const string UninstallKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";

        /// <summary>The product's install folder (the setup's uninstall key, as AutoUpdate reads it); empty when not registered.</summary>
        internal string GetMiletraInstallLocation() => Registry.GetValue(UninstallKey + "Miletra_is1", "InstallLocation", null) as string ?? string.Empty;

        /// <summary>The agent's install folder (its setup's uninstall key, named after the product's); empty when not registered.</summary>
        internal string GetLsAgentInstallLocation() => Registry.GetValue(UninstallKey + "MiletraAgent_is1", "InstallLocation", null) as string ?? string.Empty;
    }
}
