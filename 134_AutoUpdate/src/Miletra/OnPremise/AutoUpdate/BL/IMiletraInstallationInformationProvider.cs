/*
 * Declares the lookups for the local installation: its details, a database connection string, its
 * service names, the uninstall registry node, and an install location read from a given registry
 * key.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Microsoft.Data.SqlClient;
using Microsoft.Win32;

namespace Miletra.OnPremise.AutoUpdate.BL;

public interface IMiletraInstallationInformationProvider
{
    public MiletraInstallation GetInstalledMiletraInfo();
    public string GetConnectionString(string? installLocation = null);
    public IEnumerable<string> GetServicesForInstallation(MiletraInstallation installation);
    /// <summary>
    /// RegistryKey is IDisposable, so whoever holds the returned key should dispose it when done.
    /// </summary>
    public RegistryKey GetMiletraUninstallRegistryNode();
    public string GetInstallLocation(RegistryKey programKey);
}
