/*
 * Fetches the disk space rows of one asset through the stored procedure named in the call; unlike
 * the sibling pages, the AssetID request value is passed to the parameter as the raw string,
 * without int.Parse.
 */
#region

using System;
using System.Data;

#endregion

public partial class Asset_Summary_Diskspace : LS.NoViewStatePage
{
    public DataTable DsDiskspace;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);
        DsDiskspace = LS.DB.ExecuteObject("web50getdiskspace",
            true, LS.DB.NewDBParameter("@comp", Request["AssetID"]));
    }
}
