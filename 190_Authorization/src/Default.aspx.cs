/*
 * On each load, asks a CloudConfigurationController over a new repository whether a cloud
 * configuration exists.
 */
using System;
using LS.Controllers;
using LS.DAL;

public partial class Software_Authorization_Default : LS.NoViewStatePage
{
    /// <summary>
    /// Public so other code can read it, and false until Page_Load assigns it.
    /// </summary>
    public bool HasCloudConfiguration;
    protected void Page_Load(object sender, EventArgs e)
    {
        HasCloudConfiguration = new CloudConfigurationController(new CloudConfigurationRepository()).GetHasCloudConfiguration();
    }
}
