// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Wmi;

public partial class FileVersion
{
    public string CompanyName { get; set; }
    public object CreationDate { get; set; }
    public string FilePathfull { get; set; }
    public System.Nullable<decimal> Filesize { get; set; }
    public string FileVersionString { get; set; }
    public bool Found { get; set; }
    public object Id { get; set; }
    public object LastAccessed { get; set; }
    public System.DateTime LastChanged { get; set; }
    public object LastModified { get; set; }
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
