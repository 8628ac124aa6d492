/*
 * Reads the SCCM server record tied to the asset whose id arrives as assetid, after a permission
 * check. The record lands in a public field for the page.
 */
using System;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models;
using LS.Enums;
using LS.Models.Sccm;

public partial class Asset_SCCM_SummarySections_SccmSites : LS.NoViewStatePage
{
    public SccmServer sccmServerInfo = new SccmServer();
    public int assetId;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssetDetails);

        // A failed parse skips the lookup, leaving sccmServerInfo as its empty default and assetId
        // at 0.
        if (int.TryParse(Request["assetid"], out assetId))
        {
            LS.Controllers.Sccm.SccmController sc = new LS.Controllers.Sccm.SccmController(new LS.DAL.SccmRepository());
			sccmServerInfo = sc.GetSccmServerByAssetId(assetId);
        }
    }
}
