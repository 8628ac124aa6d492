// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.NetworkDiscovery;

public interface ILinkManager
{
    Task<dynamic> EncryptResponse(object linkStatusResponse);
    PrineMex.Domain.OT.HubLink GetHubLink(System.Guid hubId);
    Task LinkingRequest(PrineMex.Domain.OT.LinkingRequest linkingRequest);
    Task<dynamic> LinkStatusRequest(PrineMex.Domain.OT.LinkStatusRequest linkStatusRequest);
    void ProcessOtHubStatus(PrineMex.Domain.OT.DataPackage otHubStatusPackage);
    void UnlinkRequest(object hubId);
    void UpdateLastSync(object hubId);
}

public interface IScanDataManager
{
    FluentResults.Result ProcessData(byte[] data, long originalSize, string installationType);
}

