// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.Interfaces.ApiModels.MigrateToNetworkDiscovery;

public partial class CipherManager
{
    public CipherManager(PrineMex.Utilities.IDateTimeService dateTimeService) { }
    public void CheckForWeakCiphers(System.Data.IDbConnection conn) => throw new NotImplementedException();
}

public partial class CleanUpRulesConfig
{
    public dynamic AssetCleanUpRulesEnabled { get; set; }
    public dynamic ErrorMessages { get; set; }
    public dynamic UserCleanUpRulesEnabled { get; set; }
}

public static partial class CustomConnection
{
    // No source of a custom connection string exists in this build (no key, file or table names one), so the
    // "miletra" connection string ScanConfiguration was built with stays the one in use
    public static void CheckCustomConnectionString(PrineMex.Config.ScanConfiguration scanConfig) { }
}

public partial class LicensedAssetCounter
{
}

public static partial class MonitoringSettings
{
    public static dynamic CollectorHost { get; set; }
    public static dynamic CollectorPort { get; set; }
    public static dynamic CollectorSourceName { get; set; }
}

public static partial class PasswordChanger
{
    /// <summary>Replaces the installer's default database password (the one the web console's database page flags, in its two spellings).</summary>
    public static bool ChangeDefaultPassword(ref System.Data.IDbConnection conn, ref string strConn, PrineMex.Utilities.License.ILicenseCache licenseCache, object installStatus, string arg4)
    {
        string password = new Microsoft.Data.SqlClient.SqlConnectionStringBuilder(strConn).Password;
        if (password != "mysecretpassword0*" && password != "Mysecretpassword0*") return false;
        // When the default is still in use: how the licence, install status and whitelist decide and what the new password is are not in the repo
        throw new NotImplementedException();
    }
    /// <summary>Keeps the database password out of plain text: protects the connectionStrings section of the service's config (as the web console does with web.config).</summary>
    public static void EncryptConnectionString()
    {
        var config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
        var section = config.GetSection("connectionStrings");
        if (section == null || section.SectionInformation.IsProtected) return;
        section.SectionInformation.ProtectSection(null); // the config's default provider (RsaProtectedConfigurationProvider unless the config names another)
        config.Save();
    }
}

public static partial class ScanningInitializer
{
    public static void Initialize() => throw new NotImplementedException();
}

public partial class StopTriggeredException : System.Exception
{
    public StopTriggeredException(string arg0) { }
}
