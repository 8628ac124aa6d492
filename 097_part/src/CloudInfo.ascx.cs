/*
 * Looks up a cloud info entry by the numeric "type" request value and, when one matches, records a
 * license-info website click under its title.
 */
using System;
using System.Linq;
using System.Web.SessionState;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Cloud;

public partial class MainMaster_CloudInfo : NoViewStatePage, IRequiresSessionState
{
    public CloudInfo Info;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Throws if "type" is missing or not an integer.
        int type = int.Parse(Request["type"]);

        Info = CloudInfoType.AllCloudInfoTypes.FirstOrDefault(x => x.Id == type);

        if (Info != null)
        {
            new WebsiteClickController(new WebsiteClickRepository()).AddWebsiteClick(Info.Title, WebsiteClickType.LicenseInfo);
        }
    }
}
