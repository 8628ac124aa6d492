// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Softwares;

public partial interface ISoftwareManager
{
    void BulkDeleteAndSaveWindowsSoftware(System.Collections.Generic.List<PrineMex.Domain.MsStore.Software> softwareListToDelete, Miletra.EF.Toolkit.IDbContext dbContext);
    void BulkInsertAndSaveWindowsSoftware(System.Collections.Generic.List<PrineMex.Domain.MsStore.Software> softwareListToAdd, Miletra.EF.Toolkit.IDbContext dbContext);
    void BulkUpdateAndSaveWindowsSoftware(System.Collections.Generic.List<PrineMex.Domain.MsStore.Software> softwareListToUpdate, Miletra.EF.Toolkit.IDbContext dbContext);
    int CleanUpMacApplicationDuplicates(Miletra.EF.Toolkit.IDbContext dbContext, int maxAmountOfIdsToGet);
    int CleanUpSoftwareDuplicates(Miletra.EF.Toolkit.IDbContext dbContext, int maxAmountOfIdsToGet);
    System.Collections.Generic.IEnumerable<PrineMex.Domain.MsStore.Software> GetWindowsSoftwareByAssetId(int assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext);
    PrineMex.Domain.MsStore.Software MapMsStoreScanResultToSoftware(PrineMex.Domain.MsStore.MsStoreScanResult result, int assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface ISoftwareUniManager
{
    dynamic GetSoftwareUniId(object name, object arg1, int arg2, object arg3, object arg4);
    void SetSoftwareUniId(PrineMex.Domain.MsStore.Software softwareToScan, Miletra.EF.Toolkit.IDbContext dbContext);
}
