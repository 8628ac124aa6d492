// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Lec;

public partial class AMQDefinitionRepository : PrineMex.IDL.Aix.IAMQDefinitionRepository
{
}

public partial class AssetRepository : PrineMex.IDL.IAssetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class DynamicGroupRepository : PrineMex.IDL.IDynamicGroupRepository
{
}

public partial class WebTabRepository : PrineMex.IDL.Aix.IWebTabRepository
{
}

public partial class WebUserRepository : PrineMex.IDL.Aix.IWebUserRepository
{
}
