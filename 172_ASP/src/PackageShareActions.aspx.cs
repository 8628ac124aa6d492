/*
 * Code-behind for the package share page. Page_Load runs the WorkstationsOrSoftware role check,
 * then fills PackageShare, PasswordEmpty and CurrentIPLocation through CF.PackageShares.Load. The
 * page's render methods read these fields to fill the form inputs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

using LS;
using LS.Enums;
using LS.Controllers;
using LS.Models;
using LS.Cache;
using LS.Cache.Products;
using LS.Cache.Products.Assets;
using LS.Cache.Products.Filters;
using LS.Cache.Products.Inventory;
using LS.Cache.Products.Shared;
using LS.Cache.Products.Reports;
using LS.Cache.Products.Alerts;
using CF = LS.CF;

public class deployment_PackageShareActions : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected HtmlForm packagesharefrm;
    protected HtmlForm editPackageShare;
    /// <summary>
    /// Feeds the default share form. Its DefaultPackageShare and DefaultShareUsername columns are
    /// read during rendering.
    /// </summary>
    public DataRow PackageShare;
    /// <summary>
    /// When false, the password inputs of both forms are given the ***** mask.
    /// </summary>
    public bool PasswordEmpty;
    /// <summary>
    /// Feeds the share location form through its packageShare and shareUsername columns.
    /// </summary>
    public DataRow CurrentIPLocation;

    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;
    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.WorkstationsOrSoftware);
        CF.PackageShares.Load(ref PackageShare, ref PasswordEmpty, ref CurrentIPLocation);
    }
}
