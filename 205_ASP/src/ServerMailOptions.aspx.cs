/*
 * Mail-server settings page: after the EmailAlerts permission check, Page_Load takes ViewModel
 * from ServerMailOptionsLoad, and GraphTooltipContent holds fixed HTML tooltip text for the page.
 */
using System;

public partial class Configuration_Emailalerts_ServerMailOptions : LS.NoViewStatePage
{
    public LS.Models.ViewModels.ServerMailOptionsViewModel ViewModel;

    public string GraphTooltipContent = "In order to use Microsoft Graph mailing you need register an app in your azure portal. <br/><br/> You can read more about this <a href='https://support.example/knowledgebase/microsoft-graph-email-configuration'>here</a>";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EmailAlerts);
        ViewModel = LS.CF.Emailactions.ServerMailOptionsLoad();
    }
}
