// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.HyperV;

public partial class HyperVGuestManager : PrineMex.IBL.HyperV.IHyperVGuestManager
{
}

public partial class HyperVLogManager : PrineMex.IBL.HyperV.IHyperVLogManager
{
}
