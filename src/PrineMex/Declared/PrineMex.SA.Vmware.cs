// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.SA.Vmware;

public partial class VCenterClient : PrineMex.ISA.Vmware.IVCenterClient
{
}
