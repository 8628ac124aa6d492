/*
 * Configuration page that reads helpdesk API keys and renders inside the Config master page.
 */
using System.Data;

public partial class configuration_Api_HelpdeskApi : LsConfigurationPage
{
    /// <summary>
    /// As a field initializer, this lookup runs whenever a page instance is constructed.
    /// </summary>
    private DataTable apikeys = HelpdeskConfiguration.GetHelpdeskApiKeys();

    public override string CurrentMasterPage
    {
        get { return "Config"; }
    }
}
