/*
 * On each load, fills ViewModel from CloudOptions.LoadActions so the markup can render the
 * actions.
 */
using LS.Models.ViewModels;
using System;
using System.Web.UI.HtmlControls;
using LS.CF;

public partial class configuration_LinkWithCloudSite_LinkWithCloudSiteActions : LS.NoViewStatePage
{
    public CloudOptionsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = CloudOptions.LoadActions();
    }
}
