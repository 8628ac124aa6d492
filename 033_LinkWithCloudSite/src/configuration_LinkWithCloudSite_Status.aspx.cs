/*
 * After the site-settings permission check, loads the stored cloud configuration into CloudConfig
 * so the status markup can read it.
 */
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using System;
using System.Web.Profile;

public partial class configuration_LinkWithCloudSite_Status : LS.NoViewStatePage
{
    public LS.Models.Cloud.CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, EventArgs e)
	{
		LS.User.Current().CheckRoleRedirect(Permission.ManageSiteSettings);

		var cloudConfigurationController = new CloudConfigurationController(new CloudConfigurationRepository());
		CloudConfig = cloudConfigurationController.GetConfiguration();
	}
}
