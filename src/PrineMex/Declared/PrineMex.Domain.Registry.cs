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
    public static PrineMex.Domain.Registry.RegistryValue DisplayVersion(bool arg0) => throw new NotImplementedException();
    public static PrineMex.Domain.Registry.RegistryValue KeyboardLayout(string layoutId, string arg1) => throw new NotImplementedException();
    public static PrineMex.Domain.Registry.RegistryValue ReleaseId(bool arg0) => throw new NotImplementedException();
    public static PrineMex.Domain.Registry.RegistryValue SystemRoot { get; set; }
    public static PrineMex.Domain.Registry.RegistryValue Ubr(bool arg0) => throw new NotImplementedException();
    public static PrineMex.Domain.Registry.RegistryValue WinDir { get; set; }
}
