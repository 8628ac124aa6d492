// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.DatabaseCache;

public partial interface ITsysASServersCachedRow
{
    bool DelAssetRadarComp { get; set; }
    bool DelAssetRadarCompUnknownOnly { get; set; }
    int DelAssetRadarCompUnknownOnlyDays { get; set; }
    int DelAssetRadarDays { get; set; }
    bool DELCOMP { get; set; }
    int DELCOMPDAYS { get; set; }
    bool DELHIST { get; set; }
    int DELHISTDAYS { get; set; }
    bool NonActiveAssetRadarComp { get; set; }
    int NonActiveAssetRadarCompDays { get; set; }
    bool NonActiveAssetRadarCompUnknownOnly { get; set; }
    int NonActiveAssetRadarCompUnknownOnlyDays { get; set; }
    bool REFRADUSERS { get; set; }
    bool RefreshAzureAdUserDetails { get; set; }
    bool RemoveDisabledAzureAdDevices { get; set; }
    bool RemoveDisabledAzureAdUsers { get; set; }
    bool RemoveNotFoundAdGroups { get; set; }
    bool RemoveNotFoundAzureAdDevices { get; set; }
    bool RemoveNotFoundAzureAdGroups { get; set; }
    bool RemoveNotFoundAzureAdUsers { get; set; }
    bool RMADUSER { get; set; }
    bool RMDIUSER { get; set; }
    bool SADDCOMP { get; set; }
    bool SADDUSER { get; set; }
    int ScanHistoryDays { get; set; }
    bool ScanLastLogon { get; set; }
    bool ScanSecurityGroups { get; set; }
    bool SetDisabledAzureAdDevicesToNonActive { get; set; }
    bool SetNotFoundAzureAdDevicesToNonActive { get; set; }
    bool SkipCrossDomainADRelations { get; set; }
    bool SkipUnknownDomainADRelations { get; set; }
}

public partial interface ITsysAssetTypeExcludeCache
{
    void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged);
}
