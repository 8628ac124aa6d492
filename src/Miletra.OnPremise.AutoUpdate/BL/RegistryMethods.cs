// Missing product implementation (134) of IRegistryMethods: values of the Windows registry (HKLM), read by PhoneHome
// and the network discovery migration.
using Microsoft.Win32;
using Miletra.OnPremise.AutoUpdate.IBL;

namespace Miletra.OnPremise.AutoUpdate.BL;

public class RegistryMethods : IRegistryMethods
{
    private const string MiletraUninstallKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Miletra_is1";
    private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

    protected virtual object GetValue(string keyName, string valueName) => Registry.GetValue(keyName, valueName, null);

    private string Value(string key, string name) => GetValue(key, name)?.ToString();

    private static string NetworkDiscoveryValue(string name)
    {
        using var uninstall = Registry.LocalMachine.OpenSubKey(UninstallKey);
        foreach (var sub in uninstall?.GetSubKeyNames() ?? [])
        {
            using var k = uninstall.OpenSubKey(sub);
            if (k?.GetValue("DisplayName") is string displayName && displayName.Contains("Network Discovery", StringComparison.OrdinalIgnoreCase))
                return k.GetValue(name)?.ToString();
        }
        return null;
    }

    public string GetWindowsProductName() => Value(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName");
    public bool GetIsWebsiteInstalled() => !string.IsNullOrEmpty(Value(MiletraUninstallKey, "Inno Setup CodeFile: WebInstMode"));
    public bool GetIsServiceInstalled() => Value(MiletraUninstallKey, "InstallLocation") is { } location && File.Exists(Path.Combine(location, "Service", "PrineMex.exe"));
    public bool GetIsDatabaseInstalled() => Value(MiletraUninstallKey, "Inno Setup CodeFile: IsLocalDB") == "yes";
    public string GetAssetState() => Value(MiletraUninstallKey, "Inno Setup CodeFile: AssetState");
    public string GetNetworkDiscoveryInstallLocation() => NetworkDiscoveryValue("InstallLocation");
    public string GetNetworkDiscoveryUninstallString() => NetworkDiscoveryValue("UninstallString");
    public bool GetIsSqlServer() => GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server", "InstalledInstances") != null;

    /// <summary>TLS 1.2 for the given side ("Server" or "Client") counts as on unless SCHANNEL disables it.</summary>
    public bool GetTlsResult(string path) =>
        Value($@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\TLS 1.2\{path}", "Enabled") != "0";
}
