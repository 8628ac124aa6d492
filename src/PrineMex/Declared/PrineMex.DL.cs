// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL;

public partial class DatabaseContext : System.IDisposable
{
    public DatabaseContext(System.Data.IDbConnection conn) { }
    public DatabaseContext(int arg0, string arg1, string arg2) { }
    public DatabaseContext() { }
    public static int CompatibilityLevel { get; set; }
    public void Dispose() => throw new NotImplementedException();
    public void SaveChanges() => throw new NotImplementedException();
}

public static partial class HostTypes
{
    public static int WINDOWS { get; set; }
}

public partial class ScannedItemInterval
{
}
