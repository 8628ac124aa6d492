// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Recognition;

public partial class AssetRadarDevice
{
}

public partial interface IAssetRadarDeviceRepository
{
    System.Collections.Generic.IList<PrineMex.IDL.Recognition.AssetRadarDevice> GetAssetRadarDevicesNotYetAddedToRecognition(Miletra.EF.Toolkit.IDbContext context);
}

public partial interface ICanRemoveOldAndUnlinked
{
    int RemoveOldAndUnlinked(System.DateTime arg0, Miletra.EF.Toolkit.IDbContext context);
}

public partial interface IDeviceRecognitionRepository : PrineMex.IDL.Recognition.ICanRemoveOldAndUnlinked
{
    System.Collections.Generic.IList<PrineMex.IDL.Recognition.DeviceRecognition> FindByMacAddresses(object arg0, Miletra.EF.Toolkit.IDbContext context);
}

public partial interface ISystemRecognitionQueueRepository : PrineMex.IDL.Recognition.ICanRemoveOldAndUnlinked
{
}
