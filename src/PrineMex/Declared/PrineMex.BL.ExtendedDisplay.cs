// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.ExtendedDisplay;

public partial class ExtendedDisplayManager : PrineMex.IBL.ExtendedDisplay.IExtendedDisplayManager
{
    public void ExtendDisplayData(object model, object manufacturer, object monitorAssetId, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}
