// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Citrix;

public partial interface ICitrixClient
{
    PrineMex.Domain.Lan.CitrixPool ScanCitrix(string ipAddress, string username, string password, PrineMex.LECServiceAgent.BL.IMacAddressBlackListFilter macAddressBlackListFilter, System.DateTime startDateTime, out PrineMex.Enums.CitrixConnectionResult result);
}

public partial interface ICitrixManager
{
    void CannotCreatePool(int arg0, Miletra.EF.Toolkit.IDbContext dbContext, System.Collections.Generic.List<string> triedCredentials);
    PrineMex.Domain.Lan.CitrixPool GetOldPool(object assetID, object mac, object ipAddress, Miletra.EF.Toolkit.IDbContext dbContext);
    void IncompleteScan(object assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext);
    void NoMaster(int arg0, Miletra.EF.Toolkit.IDbContext dbContext);
    void RefreshPoolLastTried(PrineMex.Domain.Lan.CitrixPool citrixPool, Miletra.EF.Toolkit.IDbContext dbContext);
    void SavePool(PrineMex.Domain.Lan.CitrixPool citrixPool, PrineMex.Domain.Lan.CitrixPool item2, string ipOfMaster, object thisServer, object serviceVersion, object tsysIPLocations, bool hasAssetTypeExcludeCity72, Miletra.EF.Toolkit.IDbContext dbContext);
    void SetPoolLastTried(PrineMex.Domain.Lan.CitrixPool citrixPool, Miletra.EF.Toolkit.IDbContext dbContext, System.Collections.Generic.List<string> triedCredentials);
    void SetPoolLastTried(string ipAddress, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface ICitrixSessionFactory
{
}
