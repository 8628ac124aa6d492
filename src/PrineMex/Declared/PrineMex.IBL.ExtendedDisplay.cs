// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.ExtendedDisplay;

public partial interface IExtendedDisplayManager
{
    void ExtendDisplayData(object model, object manufacturer, object monitorAssetId, Miletra.EF.Toolkit.IDbContext dbContext);
}
