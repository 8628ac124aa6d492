/*
 * Builds the page's view model from LS.CF.WebsiteAccessGroups.Load. No permission check is made in
 * this class.
 */
using System;
using System.Web.SessionState;

public class configuration_WebsiteAccessGroups : LS.NoViewStatePage, IRequiresSessionState
{
    public LS.Models.ViewModels.WebsiteAccessGroupsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = LS.CF.WebsiteAccessGroups.Load();
    }
}
