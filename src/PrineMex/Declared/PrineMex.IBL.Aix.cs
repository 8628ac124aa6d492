// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Aix;

public partial interface IAixManager
{
    void SaveAixData(object e, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IAlertMailingManager
{
}

public partial interface IAntivirusManager
{
}

public partial interface IAssetGroupManager
{
}

public partial interface IAssetJournalManager
{
}

public partial interface IAssetServiceManager
{
}

public partial interface IAssetServiceUniManager
{
}

public partial interface IAssetStateManager
{
}

public partial interface IAssetTypeExcludeManager
{
}

public partial interface IAssetTypeManager
{
}

public partial interface ICloudSiteInstallationsManager
{
}

public partial interface ICreateLicenseTokenManager
{
}

public partial interface IDhcpHostnameResolver
{
    string Resolve(object mac, Miletra.EF.Toolkit.IDbContext arg1);
}

public partial interface IDuplicateChecker
{
    PrineMex.Utilities.ELinq.DuplicateCheckResult CheckForDuplicates(object e, System.Data.IDbConnection i);
}

public partial interface IEsxiManager
{
    int SaveOrUpdateData(object esxi, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IFeatureManager
{
}

public partial interface IFeatureUniManager
{
}

public partial interface IFileImportManager
{
}

public partial interface IGroupManager
{
}

public partial interface IGroupUniManager
{
}

public partial interface IGrpcChannelFactory
{
}

public partial interface ILecAuthenticationManager
{
}

public partial interface ILecCommandManager
{
}

public partial interface ILicenseTokenManager
{
}

public partial interface IQuickFixEngineeringInstalledByManager
{
}

public partial interface IQuickFixEngineeringManager
{
}

public partial interface IQuickFixEngineeringUniManager
{
}

public partial interface IRegularSyncManager
{
}

public partial interface IRelaySecretManager
{
}

public partial interface IRoundTripJobExecutorFactory
{
}

public partial interface IS3ServiceAgentFactory
{
}

public partial interface IScanningQueueStatusManager
{
}

public partial interface IShareManager
{
}

public partial interface IShareUniManager
{
}

public partial interface IStatusJobExecutorFactory
{
}

public partial interface ISystemPackageScheduleManager
{
}

public partial interface IUniCleanupManager
{
}

public partial interface IVCenterManager
{
    int SaveOrUpdateData(object vCenter, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IVersionManager
{
}

public partial interface IWebsiteClickManager
{
}
