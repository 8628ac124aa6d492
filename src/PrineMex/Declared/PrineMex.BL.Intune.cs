// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Intune;

public partial class IntuneManager : PrineMex.IBL.Intune.IIntuneManager
{
}

public partial class IntuneV2Manager : PrineMex.IBL.Intune.IIntuneV2Manager
{
}
