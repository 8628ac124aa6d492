/*
 * Loads the Hyper-V guest rows of one asset through the stored procedure named in the call, after
 * the permission check and after parsing AssetID as an integer, which throws if the value is
 * missing or not numeric.
 */
#region

using System;
using System.Data;

#endregion

public partial class Asset_Summary_HyperVguests : LS.NoViewStatePage
{
    public DataTable DsHyperVGuest = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);
        var assetId = int.Parse(Request["AssetID"]);

        DsHyperVGuest = LS.DB.ExecuteObject("web50HyperVguests", true,
            LS.DB.NewDBParameter("@assetid", assetId));
    }
}
