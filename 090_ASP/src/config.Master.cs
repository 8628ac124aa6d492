/*
 * Master page for configuration pages. On each load it builds a cloud configuration controller
 * over a new repository. It then requests the configuration with an empty string and false.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models.Cloud;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class configuration_Config : System.Web.UI.MasterPage
{
    protected ContentPlaceHolder HeadContent;
    protected ContentPlaceHolder MainContent;
    public CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        CloudConfigurationController cloudConfigurationController = new CloudConfigurationController(new CloudConfigurationRepository());
        cloudConfigurationController.GetConfiguration("", false);
    }
}
