/*
 * Checks for the SuperAdmin permission, then loads the cloud configuration through the CloudSyncV2
 * loader into a public field for the page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Miletra.Logic;

public partial class configuration_LinkWithCloudSite_Sync : LS.NoViewStatePage
{
    public LS.Models.Cloud.CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SuperAdmin);

        CloudConfig = LS.CF.Cloud.CloudSyncV2.Load();
    }
}
