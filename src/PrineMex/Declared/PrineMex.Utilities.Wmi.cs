// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Wmi;

public partial class FileVersion
{
    public string CompanyName { get; set; }
    public object CreationDate { get; set; }
    public PrineMex.Utilities.Wmi.FileVersion DeepClone() => throw new NotImplementedException();
    public string FilePathfull { get; set; }
    public System.Nullable<decimal> Filesize { get; set; }
    public string FileVersionString { get; set; }
    public bool Found { get; set; }
    public object Id { get; set; }
    public object LastAccessed { get; set; }
    public System.DateTime LastChanged { get; set; }
    public object LastModified { get; set; }
    public bool NonKeyValuesAreEqual(PrineMex.Utilities.Wmi.FileVersion oldData, PrineMex.Utilities.Wmi.FileVersion entry) => throw new NotImplementedException();
}

public partial interface IFileVersionRepository
{
    void AddAndSave(PrineMex.Utilities.Wmi.FileVersion entry, Miletra.EF.Toolkit.IDbContext dbContext);
    System.Collections.Generic.ICollection<PrineMex.Utilities.Wmi.FileVersion> FindByAsNoTracking(System.Linq.Expressions.Expression<System.Func<PrineMex.Utilities.Wmi.FileVersion, bool>> predicate, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveAndSave(PrineMex.Utilities.Wmi.FileVersion version, Miletra.EF.Toolkit.IDbContext dbContext);
    void UpdateAndSave(PrineMex.Utilities.Wmi.FileVersion entry, Miletra.EF.Toolkit.IDbContext dbContext);
}

public static partial class Sha1Hasher
{
    // the SHA-1 of the text's UTF-8 bytes in hex (the key the scans look their rows up by)
    public static string GetSHA1(string arg0) => System.Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(arg0)));
}

public partial class TsysFilesCachedRow
{
    public string Path { get; set; }
}

/// <summary>One WMI record: its properties by name, case-insensitive.</summary>
public partial class WmiResultDictionary : System.Collections.Generic.Dictionary<string, object>
{
    public WmiResultDictionary(System.Collections.Generic.Dictionary<string, object> s) : base(s, StringComparer.OrdinalIgnoreCase) { }
}

public static partial class WmiUtils
{
    public static object GetAccountType(string arg0) => throw new NotImplementedException();
    public static object GetDomainName(string arg0) => throw new NotImplementedException();
    public static System.Collections.Generic.List<PrineMex.Utilities.Wmi.WmiResultDictionary> GetForwardOnlyObjectCollection(string arg0, object omsWMI) => throw new NotImplementedException();
    public static System.Collections.Generic.List<PrineMex.Utilities.Wmi.WmiResultDictionary> GetForwardOnlyObjectCollection(string arg0, object omsWMI, double queryTimeOut) => throw new NotImplementedException();
    public static System.Management.ManagementObjectCollection GetForwardOnlyObjectCollectionLegacy(string arg0, System.Management.ManagementScope connection) => throw new NotImplementedException();
    public static object GetGroupName(string arg0) => throw new NotImplementedException();
    public static System.Collections.Generic.IEnumerable<dynamic> GetRegistryKeysWithWmi(string loc, object omsWMI, object options, object hkLocalMachine, bool arg4) => throw new NotImplementedException();
    public static string GetRegistryValueWithWmi(string finalKey, string arg1, object omsWMI, object options, object hkLocalMachine, bool arg5) => throw new NotImplementedException();
    public static System.Management.ManagementScope GetScope(string customScope, object omsWMI, object options, bool packetPrivacy, bool arg4) => throw new NotImplementedException();
    public static object GetUsername(string arg0) => throw new NotImplementedException();
    // a CIM_DATETIME (yyyyMMddHHmmss.ffffff and the offset from UTC in minutes, "20231201123456.000000+060") in local time,
    // as ManagementDateTimeConverter.ToDateTime (Windows-only) gives it; null for none
    public static System.DateTime? WmiDateToDate(string arg0) => arg0 == null ? null
        : new System.DateTimeOffset(System.DateTime.ParseExact(arg0.Substring(0, 21), "yyyyMMddHHmmss.ffffff", System.Globalization.CultureInfo.InvariantCulture), System.TimeSpan.FromMinutes(int.Parse(arg0.Substring(21), System.Globalization.CultureInfo.InvariantCulture))).LocalDateTime;
}
