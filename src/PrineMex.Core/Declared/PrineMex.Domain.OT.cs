// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.OT;

public partial class DataPackage
{
    public EncryptedPacket EncryptedPacket { get; set; }
    public System.Guid HubId { get; set; }
}

/// <summary>Data a linked hub sends sealed with its link key: base64 of nonce (12), cipher text and tag (16), AES-GCM.</summary>
public partial class EncryptedPacket
{
    public string EncryptedData { get; set; }
}

/// <summary>A hub's link to this server (tsysHubLinks; ApprovalStatus is set by the web console's hub link overview).</summary>
public partial class HubLink
{
    public System.Guid HubId { get; set; }
    public string HubName { get; set; }
    public PrineMex.Domain.Enums.NetworkDiscovery.LinkStatus ApprovalStatus { get; set; }
    public string LinkKey { get; set; }
}

public interface IScanDataManagerIoMT
{
    Task HandleIoMTData(PrineMex.Domain.OT.DataPackage iomtAssetDataPackage);
}

public interface IScanDataManagerOT
{
    void HandleOTAssetJson(PrineMex.Domain.OT.DataPackage otAssetDataPackage);
}

/// <summary>A discovery hub's request to link to this scanning server; LinkKey seals what either side sends the other once linked.</summary>
public partial class LinkingRequest
{
    public System.Guid HubId { get; set; }
    public string HubName { get; set; }
    public string LinkKey { get; set; }
}

public partial class LinkStatusRequest
{
    public System.Guid HubId { get; set; }
}

public partial class LinkStatusResponse
{
    public System.Guid HubId { get; set; }
    public PrineMex.Domain.Enums.NetworkDiscovery.LinkStatus LinkStatus { get; set; }
    public string ServerName { get; set; }
}

public partial class UnlinkRequest
{
    public System.Guid HubId { get; set; }
}

