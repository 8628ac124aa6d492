/*
 * On each load, the page's view model is built by a shared loader and kept in a public field.
 */
using LS;
using System;

using System.Web.UI;
using static LS.CF.GetIcons;

public partial class configuration_WebsiteAccessGroups : NoViewStatePage
{
    public LS.Models.ViewModels.WebsiteAccessGroupsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = LS.CF.WebsiteAccessGroups.Load();
    }
}
