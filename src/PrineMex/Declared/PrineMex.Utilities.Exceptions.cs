// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Exceptions;

public partial class AssetDnsMismatchException : System.Exception
{
    public AssetDnsMismatchException(object arg0) { }
}

public partial class CustomException : System.Exception
{
    public CustomException(string arg0) { }
}
