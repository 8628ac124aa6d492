// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.Interfaces.ApiModels.MigrateToNetworkDiscovery;

// Warns at start for each weak cipher this server's TLS still enables: the SCHANNEL cipher keys on Windows, elsewhere the
// cipher strings of the OpenSSL configuration that .NET's TLS goes through.
public partial class CipherManager
{
    private static readonly string[] WeakCiphers = { "NULL", "ENULL", "ANULL", "RC2", "RC4", "DES", "3DES", "EXP", "EXPORT" };

    public CipherManager(PrineMex.Utilities.IDateTimeService dateTimeService) { }

    public void CheckForWeakCiphers(System.Data.IDbConnection conn)
    {
        foreach (string cipher in OperatingSystem.IsWindows() ? SchannelWeakCiphers() : OpenSslWeakCiphers())
        {
            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.MAIN_PROGRAM_SERVICESTART, PrineMex.Logging.LogLevel.Warning, $"Weak cipher enabled on this server: {cipher}");
        }
    }

    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    private static IEnumerable<string> SchannelWeakCiphers()
    {
        using var ciphers = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Ciphers");
        // a key such as "RC4 128/128" or "Triple DES 168"; the cipher is on unless its Enabled value is 0
        return (ciphers?.GetSubKeyNames() ?? Array.Empty<string>())
            .Where(name => WeakCiphers.Contains(name.Split(' ')[0].ToUpperInvariant()) || name.StartsWith("Triple DES", StringComparison.OrdinalIgnoreCase))
            .Where(name => ciphers.OpenSubKey(name)?.GetValue("Enabled") is not int enabled || enabled != 0)
            .ToList();
    }

    private static IEnumerable<string> OpenSslWeakCiphers()
    {
        string config = Environment.GetEnvironmentVariable("OPENSSL_CONF") ?? "/etc/ssl/openssl.cnf";
        if (!System.IO.File.Exists(config))
        {
            return Array.Empty<string>();
        }
        // "CipherString = DEFAULT:RC4-SHA:!DES" enables RC4-SHA; a part after "!" or "-" removes ciphers, and security
        // level 0 lets every weak cipher through
        return System.IO.File.ReadLines(config)
            .Select(line => line.Split('#')[0].Split('=', 2))
            .Where(pair => pair.Length == 2 && pair[0].Trim().Equals("CipherString", StringComparison.OrdinalIgnoreCase))
            .SelectMany(pair => pair[1].Trim().Split(':', ',', ' '))
            .Where(part => part.Length > 0 && part[0] != '!' && part[0] != '-'
                && (part.Equals("@SECLEVEL=0", StringComparison.OrdinalIgnoreCase) || part.TrimStart('+').ToUpperInvariant().Split('-', '+').Any(WeakCiphers.Contains)))
            .Distinct()
            .ToList();
    }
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

// Runs, beside the rest of the start, the type initializers of the scanners that take their shared services from the
// container once per process, so they are ready before the scanning jobs start and a failing one stops the start.
public static partial class ScanningInitializer
{
    public static void Initialize()
    {
        foreach (Type scanner in new[] { typeof(IpScanner), typeof(ComputerScanner), typeof(AssetRescanService) })
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(scanner.TypeHandle);
        }
    }
}

public partial class StopTriggeredException : System.Exception
{
    public StopTriggeredException(string arg0) { }
}
