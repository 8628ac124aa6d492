// The IP scan's static way to CitrixScanning.SetPoolLastTried: an unidentified address is recorded as tried in its Xen pool.
namespace PrineMex.IpScanning.Protocols;

public static partial class IpPoolTracker
{
    public static void SetPoolLastTried(object ipAddress, object dbContext) =>
        ((PrineMex.CitrixScanning)PrineMex.DiContainer.GetInstance<PrineMex.IDL.ICitrixScanning>()).SetPoolLastTried((string)ipAddress, (Miletra.EF.Toolkit.IDbContext)dbContext);
}
