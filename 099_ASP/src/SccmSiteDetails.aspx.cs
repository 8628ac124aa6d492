/*
 * Gathers one SCCM site's details and its assets, both keyed by the numeric sccmsiteid request
 * value. Both lookups share one controller and run only after the permission check and a
 * successful parse.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models;
using LS.Enums;
using LS.Models.Sccm;

public partial class Asset_SCCM_SummarySections_SccmSiteDetails : LS.NoViewStatePage
{
    public SccmSite sccmSiteInfo = new SccmSite();
    public int sccmSiteId;
    /// <summary>
    /// Unlike sccmSiteInfo, this has no default, so it stays null when sccmsiteid is missing or not
    /// a number.
    /// </summary>
    public DataTable sccmSiteAssets;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssetDetails);

        LS.Controllers.Sccm.SccmController sc = new LS.Controllers.Sccm.SccmController(new LS.DAL.SccmRepository());
        if (int.TryParse(Request["sccmsiteid"], out sccmSiteId))
        {
            sccmSiteAssets = sc.GetAssetsForSccmSiteId(sccmSiteId);
            sccmSiteInfo = sc.GetSccmSiteInfoBySccmSiteId(sccmSiteId);
        }
	}
}
