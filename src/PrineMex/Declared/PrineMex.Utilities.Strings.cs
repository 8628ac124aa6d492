// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Strings;

public static partial class GeneratedExtensions
{
    public static bool CaseInsensitiveContains(this string value, string arg0) => value?.Contains(arg0, System.StringComparison.OrdinalIgnoreCase) == true;
    public static bool CaseInsensitiveContains(this System.Collections.Generic.IEnumerable<string> values, string value) => values.Contains(value, System.StringComparer.OrdinalIgnoreCase);
}

public static partial class MyStrings
{
    // -1, 0 or 1 as the first dotted version is lower, equal or higher
    public static int CompareVersions(string version, string otherVersion) => System.Math.Sign(System.Version.Parse(version).CompareTo(System.Version.Parse(otherVersion)));
    // the higher of two dotted versions; the one that parses when the other does not; null when neither does
    public static string GetHighestVersion(string valueToReport, string highestVersion) =>
        !System.Version.TryParse(valueToReport, out var first) ? (System.Version.TryParse(highestVersion, out _) ? highestVersion : null)
        : !System.Version.TryParse(highestVersion, out var second) || first >= second ? valueToReport : highestVersion;
    // 0-based position of arg1 in arg0, -1 when absent (callers test != -1)
    public static int InStr(string arg0, string arg1) => arg0?.IndexOf(arg1, System.StringComparison.Ordinal) ?? -1;
    // lower case in the current culture (null stays null), as VB's LCase
    public static string LCase(string arg0) => arg0?.ToLower();
    // the first arg1 characters (all of a shorter string; "" for null), as VB's Left
    public static string Left(string s, int arg1) => s == null ? string.Empty : s.Length <= arg1 ? s : s.Substring(0, arg1);
    public static int Len(string value) => value?.Length ?? 0;
    // SQL LIKE: % any run, _ one character, case-insensitive
    public static bool Like(object manufacturer, string arg1) => manufacturer != null && System.Text.RegularExpressions.Regex.IsMatch(manufacturer.ToString(), "^" + System.Text.RegularExpressions.Regex.Escape(arg1).Replace("%", ".*").Replace("_", ".") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
    public static string ReplaceFirst(string input, string arg1, string arg2, System.StringComparison invariantCultureIgnoreCase)
    {
        var index = input?.IndexOf(arg1, invariantCultureIgnoreCase) ?? -1;
        return index < 0 ? input : input.Remove(index, arg1.Length).Insert(index, arg2);
    }
    public static string SecureStringToString(this System.Security.SecureString password) => new System.Net.NetworkCredential(string.Empty, password).Password;
    // true with the first charCount characters when itemValue is longer; else false with itemValue
    public static bool Truncate(string itemValue, int charCount, out string value)
    {
        value = Left(itemValue, charCount);
        return itemValue != null && itemValue.Length > charCount;
    }
    public static string UCase(string assetName) => assetName?.ToUpperInvariant() ?? string.Empty;
}

public static partial class StringExtensions
{
}

public enum BlockInOnPrem { None, AssetCleanUpRules, UserCleanUpRules }

public partial class CloudConfiguration
{
    public PrineMex.Domain.Lec.Enums.CloudConfigurationStatus Status { get; set; }
    // the tsysCloudConfiguration row (its key) and the linked installation's company as the cloud site names it
    public int CloudConfigurationId { get; set; }
    public string CompanyName { get; set; }
}

public partial class EnumHelper
{
}


public static partial class RepositoryBuilder
{
    public static T GetRepository<T>() where T : class => PrineMex.DiContainer.GetInstance<T>();
}

public static partial class StringHelpers
{
    // an offset as it follows "UTC": +2, -5.5, +0
    public static string AddSignToInputValue(double serviceUtcDifference) => (serviceUtcDifference >= 0 ? "+" : "") + serviceUtcDifference.ToString(System.Globalization.CultureInfo.InvariantCulture);
}

public partial class PerformanceCountersScan
{
    public object AssetId { get; set; }
    public System.Collections.Generic.List<PerformanceCounterValue> Metrics { get; set; }
    public object ScanDateTime { get; set; }
}

public enum SshCredentialSubType { Key, UserPass }

// tsysIPScanRanges: the IP ranges of this scanning server
public partial class TsysIPScanRangesCache : PrineMex.Domain.Helper.TsysServerRowsCache<PrineMex.IBL.Helper.TsysIPScanRangesCachedRow>
{
    public TsysIPScanRangesCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT * FROM tsysIPScanRanges WHERE Servername = @server", PrineMex.IBL.Helper.TsysIPScanRangesCachedRow.From) { }
}

public enum CredentialType { Snmp, SnmpV3, Citrix, Linux, SnmpLanman, SnmpVM, Ssh, SshPkc, Windows, VMware }

public enum CustomSnmpByOidResponse { Retry, Success, Error }

/// <summary>One value of a performance scan: the metric (PerformanceMetrics), its instance, the value (tblPerformanceCounters).</summary>
public partial class PerformanceCounterValue
{
    public int MetricType { get; set; }
    public string Identifier { get; set; }
    public double Value { get; set; }
}
