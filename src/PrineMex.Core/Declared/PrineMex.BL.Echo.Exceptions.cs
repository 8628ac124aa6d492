// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Echo.Exceptions;

public partial class HandleRequestError : System.Exception
{
}

