// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Lec;

public partial class AMQDefinitionRepository : PrineMex.IDL.Aix.IAMQDefinitionRepository
{
}

public partial class AssetRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.IAssetRepository
{
    public bool DoAnyLsAgentWindowsAssetsExist(Miletra.EF.Toolkit.IDbContext arg0) => throw new NotImplementedException();
    public PrineMex.Domain.Asset GetAssetByAssetUnique(object assetUnique) => throw new NotImplementedException();
    public global::System.Collections.Generic.List<global::PrineMex.Domain.Asset> GetAssetByIdsAndScanServer(System.Collections.Generic.List<int> arg0, object thisServer, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public global::System.Collections.Generic.List<global::PrineMex.Domain.Asset> GetAssetsFromGroup(object assetGroupId, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public System.Collections.Generic.List<PrineMex.Domain.Asset> GetAssetsWithDeviceRecognition(Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
    public dynamic GetAssetWithAssetCustom(object assetIdNumeric, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
    public System.Collections.Generic.IEnumerable<string> GetIpAddressOfAssetsWithinIpRange(object ipAddress, object ipAddress1, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void UpdateAndSave(PrineMex.Domain.Asset myDeviceAsset) => throw new NotImplementedException();
}

public partial class DynamicGroupRepository : PrineMex.IDL.IDynamicGroupRepository
{
    public System.Data.DataTable Querybuilder(object assetGroupId, object thisServer, System.Data.IDbConnection dbConnection, int arg3, bool arg4, bool arg5) => throw new NotImplementedException();
}

public partial class WebTabControlRepository : PrineMex.IDL.Lec.IWebTabControlRepository
{
    public System.Collections.Generic.List<PrineMex.Domain.vCenter.WebTabControl> GetIFrameControls(Miletra.EF.Toolkit.IDbContext arg0) => throw new NotImplementedException();
    public void RemoveIFrameControlById(object id, Miletra.EF.Toolkit.IDbContext arg1) => throw new NotImplementedException();
    public void UpdateIFrameControl(PrineMex.Domain.vCenter.WebTabControl item2, Miletra.EF.Toolkit.IDbContext arg1) => throw new NotImplementedException();
}

public partial class WebTabRepository : PrineMex.IDL.Aix.IWebTabRepository
{
}

public partial class WebUserRepository : PrineMex.IDL.Aix.IWebUserRepository
{
}
