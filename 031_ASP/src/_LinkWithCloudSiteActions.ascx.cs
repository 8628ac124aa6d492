/*
 * Loads the cloud options view model in one call and keeps it in a public field for the markup to
 * read.
 */
using System;
using Miletra.Logic;
using Miletra.Web.Helpers;
using Miletra.Web.Utility;

public partial class configuration_LinkWithCloudSite_LinkWithCloudSiteActions : LS.NoViewStatePage
{
    public LS.Models.ViewModels.CloudOptionsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.ViewModel = LS.CF.CloudOptions.LoadActions();    
    }
}
