/*
 * After the site-settings permission check, loads the cloud configuration through CloudSyncV2.Load
 * instead of CloudConfigurationController and exposes it to the markup.
 */
using LS.CF.Cloud;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Cloud;
using System;
using System.Web.Profile;

public partial class configuration_LinkWithCloudSite_Sync : LS.NoViewStatePage
{
    public CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ManageSiteSettings);

        CloudConfig = CloudSyncV2.Load();
    }
}
