// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.LsPush;

public partial class LsPushManager : PrineMex.BL.LsPush.ILsPushManager
{
    public void HandleLsPushRequest(System.IO.Stream body, string arg1) => throw new NotImplementedException();
}
