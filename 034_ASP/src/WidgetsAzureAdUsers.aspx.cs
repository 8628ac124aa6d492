/*
 * Runs the web access role check, then stores the view model from LS.Widgets.AzureAdUsers.Load in
 * ViewModel.
 */
using LS;
using Enums = LS.Enums;
using LS.Models.ViewModels.AzureAd;
using System;
using System.Web;


public partial class WidgetsAzureAdUsers : BaseControl
{
    public AzureAdUsersViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.LSWebAccess);
        ViewModel = LS.Widgets.AzureAdUsers.Load(sender, e);
    }
}
