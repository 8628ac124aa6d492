/*
 * Master page for the configuration pages, exposing head and main content placeholders. On each
 * load it builds a CloudConfigurationController on a new repository and calls GetConfiguration
 * with an empty string and false. It discards the return value, so CloudConfig is not assigned
 * here.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

public class configuration_Config : MasterPage
{
    protected ContentPlaceHolder HeadContent;
    protected ContentPlaceHolder MainContent;
    public LS.Models.Cloud.CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        new LS.Controllers.CloudConfigurationController(new LS.DAL.CloudConfigurationRepository()).GetConfiguration("", false);
    }
}
