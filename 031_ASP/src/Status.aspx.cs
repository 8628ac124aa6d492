/*
 * After a SuperAdmin permission check, loads the stored cloud configuration through a controller
 * backed by its repository and exposes it as a public field for the markup.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Miletra.Logic;

public partial class configuration_LinkWithCloudSite_Status : LS.NoViewStatePage
{
    public LS.Models.Cloud.CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SuperAdmin);

        LS.Controllers.CloudConfigurationController configController = new LS.Controllers.CloudConfigurationController(new LS.DAL.CloudConfigurationRepository());
        this.CloudConfig = configController.GetConfiguration("", false);
    }
}
