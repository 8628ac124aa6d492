// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Intune;

public partial interface IIntuneManager
{
}

public partial interface IIntuneV2Manager
{
}
