// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Helper;

public static partial class Regconvertor
{
    public static PrineMex.Utilities.RegHive ConvertRoot(object rootKey) => throw new NotImplementedException();
}

public partial class TsysRegistryCachedRow
{
    public string Path { get; set; }
    public string RootKey { get; set; }
    public string Value { get; set; }
}
