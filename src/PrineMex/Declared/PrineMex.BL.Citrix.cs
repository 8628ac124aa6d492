// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Citrix;

public partial class CitrixSessionFactory : PrineMex.IBL.Citrix.ICitrixSessionFactory
{
}
