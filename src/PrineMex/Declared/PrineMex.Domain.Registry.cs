// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Registry;

public partial class RegistryValue
{
    public string Key { get; set; }
    public PrineMex.Utilities.RegHive RegHive { get; set; }
    public string Value { get; set; }
}

public static partial class RegistryValues
{
    public static dynamic DisplayVersion(bool arg0) => throw new NotImplementedException();
    public static PrineMex.Domain.Registry.RegistryValue KeyboardLayout(string layoutId, string arg1) => throw new NotImplementedException();
    public static dynamic ReleaseId(bool arg0) => throw new NotImplementedException();
    public static dynamic SystemRoot { get; set; }
    public static dynamic Ubr(bool arg0) => throw new NotImplementedException();
    public static dynamic WinDir { get; set; }
}
