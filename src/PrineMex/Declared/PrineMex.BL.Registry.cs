// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Registry;

public partial class RegistryManager : PrineMex.Utilities.IRegistryManager
{
    private const string MiletraUninstallKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Miletra_is1";

    // the installer's value; a machine without a registry (Linux) has none
    public string GetAssetStateFromRegistry() =>
        OperatingSystem.IsWindows() ? Microsoft.Win32.Registry.GetValue(MiletraUninstallKey, "Inno Setup CodeFile: AssetState", null)?.ToString() : null;
    public bool IsSmartInstall() => throw new NotImplementedException();
    // the database's asset state back into the installer's value (read above; none off Windows)
    public void WriteAssetStateToRegistry(string arg0)
    {
        if (OperatingSystem.IsWindows())
            Microsoft.Win32.Registry.SetValue(MiletraUninstallKey, "Inno Setup CodeFile: AssetState", arg0);
    }
}
