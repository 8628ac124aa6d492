// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Enums.NetworkDiscovery;

public enum LinkStatus { Linked, Unlinked, ApprovalReq, Disabled }

