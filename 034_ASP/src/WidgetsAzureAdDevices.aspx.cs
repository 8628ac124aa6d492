/*
 * Runs the web access role check and keeps the view model returned by
 * LS.Widgets.AzureAdDevices.Load in the public ViewModel field.
 */
using LS;
using Enums = LS.Enums;
using LS.Models.ViewModels.AzureAd;
using System;
using System.Web;


public partial class WidgetsAzureAdDevices : BaseControl
{
    public AzureAdDevicesViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.LSWebAccess);
        ViewModel = LS.Widgets.AzureAdDevices.Load(sender, e);
    }
}
