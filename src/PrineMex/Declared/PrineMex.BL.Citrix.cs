// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Citrix;

public partial class CitrixManager : PrineMex.IBL.Citrix.ICitrixManager
{
    public void CannotCreatePool(int arg0, Miletra.EF.Toolkit.IDbContext dbContext, System.Collections.Generic.List<string> triedCredentials) => throw new NotImplementedException();
    public PrineMex.Domain.Lan.CitrixPool GetOldPool(object assetID, object mac, object ipAddress, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void IncompleteScan(object assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void NoMaster(int arg0, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RefreshPoolLastTried(PrineMex.Domain.Lan.CitrixPool citrixPool, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void SavePool(PrineMex.Domain.Lan.CitrixPool citrixPool, PrineMex.Domain.Lan.CitrixPool item2, string ipOfMaster, object thisServer, object serviceVersion, object tsysIPLocations, bool hasAssetTypeExcludeCity72, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void SetPoolLastTried(PrineMex.Domain.Lan.CitrixPool citrixPool, Miletra.EF.Toolkit.IDbContext dbContext, System.Collections.Generic.List<string> triedCredentials) => throw new NotImplementedException();
    public void SetPoolLastTried(string ipAddress, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public partial class CitrixSessionFactory : PrineMex.IBL.Citrix.ICitrixSessionFactory
{
}
