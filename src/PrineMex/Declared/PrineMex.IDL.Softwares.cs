// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Softwares;

public partial interface ISoftwareUniRepository
{
    void BulkInsertAndSave(System.Collections.Generic.List<PrineMex.Domain.Softwares.SoftwareUni> softwareListInInventory, Miletra.EF.Toolkit.IDbContext context);
    dynamic GetSoftwareUnisByOsType(object mac, Miletra.EF.Toolkit.IDbContext context);
}
