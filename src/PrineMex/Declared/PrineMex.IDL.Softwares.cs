// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Softwares;

public partial interface ISoftwareUniRepository
{
    void BulkInsertAndSave(System.Collections.Generic.List<PrineMex.Domain.Softwares.SoftwareUni> softwareListInInventory, Miletra.EF.Toolkit.IDbContext context);
    System.Collections.Generic.List<PrineMex.Domain.Softwares.SoftwareUni> GetSoftwareUnisByOsType(PrineMex.Domain.Mac.OsType osType, Miletra.EF.Toolkit.IDbContext context);
}
