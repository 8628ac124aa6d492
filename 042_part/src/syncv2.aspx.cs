/*
 * After the ChangeOptions permission check, loads the cloud configuration for the sync page
 * through CloudSyncV2.Load into a public field.
 */
using System;
using LS;
using LS.Models.Cloud;
using LS.Controllers;
using LS.Enums;
using LS.CF;
using LS.CF.Cloud;

public partial class configuration_LinkWithCloudSite_Sync : LS.NoViewStatePage
{
    public CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ChangeOptions);

        CloudConfig = CloudSyncV2.Load();
    }
}
