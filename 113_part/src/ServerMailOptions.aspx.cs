/*
 * Serves the server mail options page to users with the configuration permission. Each request
 * rebuilds ViewModel from CF.Emailactions.ServerMailOptionsLoad.
 */
using System;
using LS.Models.ViewModels;

public partial class Configuration_Emailalerts_ServerMailOptions : LS.NoViewStatePage
{
    public ServerMailOptionsViewModel ViewModel;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        ViewModel = LS.CF.Emailactions.ServerMailOptionsLoad();
    }

    /// <summary>
    /// Tooltip shown for the Microsoft Graph option; the string holds HTML tags and a link rather
    /// than plain text.
    /// </summary>
    public string GraphTooltipContent = "In order to use Microsoft Graph mailing you need register an app in your azure portal. <br/><br/> You can read more about this <a href='https://docs.example/knowledgebase/microsoft-graph-email-configuration'>here</a>";
}
