// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.OT;

public partial class DataPackage
{
    public dynamic EncryptedPacket { get; set; }
    public dynamic HubId { get; set; }
}

public partial class HubLink
{
    public PrineMex.Domain.Enums.NetworkDiscovery.LinkStatus ApprovalStatus { get; set; }
}

public interface IScanDataManagerIoMT
{
    Task HandleIoMTData(PrineMex.Domain.OT.DataPackage iomtAssetDataPackage);
}

public interface IScanDataManagerOT
{
    void HandleOTAssetJson(PrineMex.Domain.OT.DataPackage otAssetDataPackage);
}

public partial class LinkingRequest
{
}

public partial class LinkStatusRequest
{
}

public partial class UnlinkRequest
{
    public dynamic HubId { get; set; }
}

