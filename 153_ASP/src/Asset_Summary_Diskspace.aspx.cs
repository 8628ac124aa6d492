/*
 * Fetches disk space rows for the asset under the name web50getdiskspace into a public table,
 * passing the raw AssetID query string as @comp without parsing it as an integer.
 */
using System;
using System.Data;
using System.Web.Profile;
using LS.Enums;

/// <summary>
/// Summary description for Asset_Summary_Diskspace.
/// </summary>
public class Asset_Summary_Diskspace : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {

        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);

        DsDiskspace = LS.DB.ExecuteObject("web50getdiskspace", true, LS.DB.NewDBParameter("@comp", Request["AssetID"]));
    }

    public DataTable DsDiskspace;
    
    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
}
