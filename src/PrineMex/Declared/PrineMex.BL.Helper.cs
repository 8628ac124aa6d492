// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Helper;

public static partial class Regconvertor
{
    // a root key name as stored in tsysRegistry (HKEY_LOCAL_MACHINE, HKEY_CURRENT_USER, ...)
    public static PrineMex.Utilities.RegHive ConvertRoot(object rootKey) => System.Enum.Parse<PrineMex.Utilities.RegHive>(System.Convert.ToString(rootKey), true);
}

public partial class TsysRegistryCachedRow
{
    public string Path { get; set; }
    public string RootKey { get; set; }
    public string Value { get; set; }
}
