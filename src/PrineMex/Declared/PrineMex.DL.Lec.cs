// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Lec;

public partial class AMQDefinitionRepository : PrineMex.IDL.Aix.IAMQDefinitionRepository
{
}

public partial class AssetRepository : PrineMex.IDL.IAssetRepository, Miletra.EF.Toolkit.IRepository
{
    System.Collections.Generic.List<PrineMex.Domain.Asset> PrineMex.IDL.IAssetRepository.GetAssetByIdsAndScanServer(System.Collections.Generic.List<int> @arg0, object @thisServer, Miletra.EF.Toolkit.IDbContext @dbContext) => throw new NotImplementedException();
    System.Collections.Generic.List<PrineMex.Domain.Asset> PrineMex.IDL.IAssetRepository.GetAssetsFromGroup(object @assetGroupId, Miletra.EF.Toolkit.IDbContext @dbContext) => throw new NotImplementedException();
}

public partial class DynamicGroupRepository : PrineMex.IDL.IDynamicGroupRepository
{
    public System.Data.DataTable Querybuilder(object assetGroupId, object thisServer, System.Data.IDbConnection dbConnection, int arg3, bool arg4, bool arg5) => throw new NotImplementedException();
}

public partial class WebTabRepository : PrineMex.IDL.Aix.IWebTabRepository
{
}

public partial class WebUserRepository : PrineMex.IDL.Aix.IWebUserRepository
{
}
