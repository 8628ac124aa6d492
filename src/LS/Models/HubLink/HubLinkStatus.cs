using System.ComponentModel;

namespace LS.Models.HubLink
{
    /// <summary>The state of a discovery hub's link to a scanning server (tsysHubLinks.ApprovalStatus). The numbers are the scanning
    /// service's own (PrineMex LinkStatus: Linked, Unlinked, ApprovalReq, Disabled), which answers the hub's link requests with them.</summary>
    public enum HubLinkStatus
    {
        [Description("Linked")] Approved = 0, Connected = Approved,
        [Description("Unlinked")] Unlinked = 1,
        [Description("Pending approval")] Pending = 2,
        [Description("Revoked")] Disabled = 3,
    }
}
