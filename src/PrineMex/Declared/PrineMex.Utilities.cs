// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities;

public partial interface IDateTimeService
{
    System.Nullable<System.DateTime> DatabaseToUtcDateTime(object value);
    double GetCurrentServiceAndUtcTimeDifference();
    double GetDatabaseAndUtcTimeDifference();
    System.DateTime GetDatabaseDateTime();
    System.DateTime GetServiceDateTime();
    System.DateTime GetUtcDateTime();
    void Reset();
}

public partial interface IRegistryManager
{
    string GetAssetStateFromRegistry();
    bool IsSmartInstall();
    void WriteAssetStateToRegistry(string arg0);
}

public partial class ManagementObjectDisposer : System.IDisposable
{
    public static System.Management.EnumerationOptions DefaultEnumerationSettings { get; set; }
    public void Dispose() => throw new NotImplementedException();
    public static void DisposeOne(System.Management.ManagementBaseObject mo) => throw new NotImplementedException();
    public System.Collections.Generic.IEnumerable<System.Management.ManagementObject> Get(string arg0, object omsWMI, object defaultEnumerationSettings) => throw new NotImplementedException();
    public System.Collections.Generic.IEnumerable<System.Management.ManagementObject> Get(string arg0) => throw new NotImplementedException();
}

public partial class ManagementScopeDisposer : System.IDisposable
{
    public ManagementScopeDisposer(string arg0, object omsWMI, object options, bool arg3, bool arg4) { }
    public ManagementScopeDisposer(object arg0, object options) { }
    public ManagementScopeDisposer(object fullScopePath) { }
    public ManagementScopeDisposer(string arg0, object omsWMI, object options) { }
    public void Dispose() { }
    public bool Error { get; set; }
    public object ErrorCode { get; set; }
    public System.Management.ManagementScope Scope { get; set; }
}

// the hDefKey values of the registry provider (StdRegProv)
public enum RegHive : uint { HKEY_CLASSES_ROOT = 0x80000000, HKEY_CURRENT_USER = 0x80000001, HKEY_LOCAL_MACHINE = 0x80000002, HKEY_USERS = 0x80000003, HKEY_CURRENT_CONFIG = 0x80000005, HkeyLocalMachine = HKEY_LOCAL_MACHINE, HkeyUsers = HKEY_USERS, HKLM = HKEY_LOCAL_MACHINE, HkLocalMachine = HKEY_LOCAL_MACHINE }

public static partial class Utils
{
    public static string CleanBuildNumber(object osBuild) => throw new NotImplementedException();
    // one T per row, each property read from the column of its name when the table has it
    public static global::System.Collections.Generic.List<T> DataTableToList<T>(System.Data.DataTable dataTable3) where T : new() =>
        dataTable3.Rows.Cast<System.Data.DataRow>().Select(row =>
        {
            var item = new T();
            foreach (var property in typeof(T).GetProperties().Where(p => dataTable3.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value))
                property.SetValue(item, Convert.ChangeType(row[property.Name], Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
            return item;
        }).ToList();
    // the query's result when it ends within arg1 ms, else null (its failure is thrown to the caller)
    public static PrineMex.Win32.Winapi.WorkstationInfo DoWithTimeout(System.Func<PrineMex.Win32.Winapi.WorkstationInfo> arg0, int arg1) => System.Threading.Tasks.Task.Run(arg0) is var query && query.Wait(arg1) ? query.Result : null;
    public static T FixDbNull<T>(object arg0) => arg0 == null || arg0 == System.DBNull.Value ? default : arg0 is T t ? t : (T)System.Convert.ChangeType(arg0, System.Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), System.Globalization.CultureInfo.InvariantCulture);
    public static System.DateTime FixDbNullDateTime(object arg0) => FixDbNull<System.DateTime>(arg0);
    public static int FixDbNullInt(object arg0) => FixDbNullInt(arg0, 0);
    public static int FixDbNullInt(object value, int defaultValue) => value == null || value == System.DBNull.Value ? defaultValue : System.Convert.ToInt32(value);
    public static global::System.DateTime? FixDbNullNullableDateTime(object arg0) => FixDbNull<global::System.DateTime?>(arg0);
    public static int GetWindowsVersion(object oScode) => throw new NotImplementedException();
    // a *Lock column: set and true (the web console locks a field against scans)
    public static bool Locked(object arg0) => arg0 != null && arg0 != System.DBNull.Value && System.Convert.ToBoolean(arg0);
    // a directory property's value: none, one T, or an array of them
    public static System.Collections.Generic.IEnumerable<T> ObjectToEnumerable<T>(object value) => value switch { null => [], T one => [one], System.Collections.IEnumerable many => many.Cast<T>(), _ => [(T)value] };
}

public enum ScanningErrorType { ThreadStatus, ActiveDirectoryError, General, IpScanning, lastLogonDomainCouldNotBeReached, LDAPFailureCredentials, LdapFetchFailed, NoAsset, None, PingOk, ScanningCompletionFailed, SecurityScanning, TimingException, WorkgroupScanError }

public static partial class DeploymentScheduler
{
    public static void ProcessDeploymentSchedules(System.Data.IDbConnection connection, global::PrineMex.Utilities.Data.IDB instance, PrineMex.BL.IScanConfig scanConfig, PrineMex.Utilities.IDateTimeService dateTimeService, Miletra.Scanning.IAssetFactory assetFactory) => throw new NotImplementedException();
}
