/*
 * After the ChangeOptions permission check, loads the current cloud configuration without forcing
 * a reload, so the status page markup can read it.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Cloud;

public partial class configuration_LinkWithCloudSite_Status : LS.NoViewStatePage
{
    public CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ChangeOptions);

        var v = new CloudConfigurationController(new CloudConfigurationRepository());
        CloudConfig = v.GetConfiguration(forceReload: false);
    }
}
