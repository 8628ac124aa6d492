using System;
using System.Web;
using LS.Controllers.HubLinkOverview;
using LS.WS.Exclude;

namespace LS
{
    /// <summary>The hub link overview's actions (Configuration/HubLinkOverview/HubLinkOverviewActions.aspx?action=&amp;id=), posted by its
    /// buttons: approveHub (a pending link becomes linked), declineHub (revoked), unlinkHub (unlinked). An unknown link is an error.</summary>
    public class HubLinkOverviewActions
    {
        private readonly HubLinkController _controller;

        public HubLinkOverviewActions(HubLinkController controller) { _controller = controller; }

        public JsReturnObject Load(HttpContext context, bool isPostBack)
        {
            var ret = new JsReturnObject();
            var id = int.Parse(context.Request["id"] ?? "0");
            bool found;
            switch (context.Request["action"])
            {
                case "approveHub": found = _controller.Approve(id); break;
                case "declineHub": found = _controller.Decline(id); break;
                case "unlinkHub": found = _controller.Unlink(id); break;
                default: throw new Exceptions.CustomException("Unknown action");
            }
            if (!found) { ret.Error = true; ret.Emsg = Tr.Do("This discovery hub link does not exist."); }
            return ret;
        }
    }
}
