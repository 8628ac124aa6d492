// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Base;

public partial interface IAssetGroupRepository
{
    PrineMex.Domain.vCenter.AssetGroup GetAssetGroupById(int arg0, Miletra.EF.Toolkit.IDbContext arg1);
}

public partial interface ICloudSiteInstallationRepository
{
    bool GetHasOtInstall(Miletra.EF.Toolkit.IDbContext arg0);
}

public partial interface IEmailAccountRepository
{
}

public partial interface IGatedMigrationRepository
{
}

public partial interface ILoginPopupRepository
{
}

public partial interface IMailConfigRepository
{
}

public partial interface INewFeatureRepository
{
}

public partial interface IRepositoryBase<T>
{
    void AddAndSave(PrineMex.Domain.vCenter.NewFeature newFeature, Miletra.EF.Toolkit.IDbContext arg1);
    void AddAndSave(PrineMex.Domain.vCenter.GatedMigration newFeature, Miletra.EF.Toolkit.IDbContext arg1);
    void AddAndSave(PrineMex.Domain.vCenter.LoginPopup newFeature, Miletra.EF.Toolkit.IDbContext arg1);
    dynamic AddOrUpdateAndSave(PrineMex.Domain.Asset asset, Miletra.EF.Toolkit.IDbContext arg1);
    dynamic AddOrUpdateAndSave(System.Collections.Generic.List<PrineMex.Domain.vCenter.WebsiteAdGroup> asset, Miletra.EF.Toolkit.IDbContext arg1);
    void UpdateAndSave(PrineMex.Domain.vCenter.AssetGroup assetGroupById, Miletra.EF.Toolkit.IDbContext arg1);
    void UpdateAndSaveMultiple(System.Collections.Generic.List<global::PrineMex.Domain.ScannedItemInterval> arg0, Miletra.EF.Toolkit.IDbContext arg1);
    void UpdateAndSaveMultiple(object arg0, Miletra.EF.Toolkit.IDbContext arg1);
}

public partial interface IScannedItemIntervalRepository
{
}

public partial interface IWebsiteAdGroupRepository
{
}

public partial interface IWindowsOsRepository
{
    void AddAndSave(PrineMex.Utilities.Time.WindowsOs windowsOs, Miletra.EF.Toolkit.IDbContext dbContext);
}
