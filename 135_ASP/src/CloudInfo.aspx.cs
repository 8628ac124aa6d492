/*
 * Finds the cloud info entry for the type query value and records a website click for it.
 */
using System;
using System.Linq;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Cloud;

public partial class MainMaster_CloudInfo : LS.NoViewStatePage
{
    public CloudInfo Info;

    protected void Page_Load(object sender, EventArgs e)
    {
        int type = int.Parse(Request["type"]);
        Info = CloudInfoType.AllCloudInfoTypes.FirstOrDefault(x => x.Id == type);
        // An unmatched id leaves Info null and records no click.
        if (Info != null)
        {
            new WebsiteClickController(new WebsiteClickRepository()).AddWebsiteClick(Info.Title, WebsiteClickType.CloudInfo);
        }
    }
}
