// WR-9: boxes the server options markup (102 configuration/ServerOptions/Default.aspx) names in its script, which neither that markup
// nor its code-behind declares (they belong to another version of the page, where these options sit on the scanning pages);
// their ClientID is their ID.
using System.Web.UI.WebControls;

public partial class Configuration_Serveroptions_Default
{
    protected CheckBox RemoveDisabledAzureAdDevices = new CheckBox { ID = "RemoveDisabledAzureAdDevices" };
    protected CheckBox RemoveNotFoundAzureAdDevices = new CheckBox { ID = "RemoveNotFoundAzureAdDevices" };
    protected CheckBox SADDCOMP = new CheckBox { ID = "SADDCOMP" };
    protected CheckBox SADDUSER = new CheckBox { ID = "SADDUSER" };
    protected CheckBox ScanDisabledAzureAdUsers = new CheckBox { ID = "ScanDisabledAzureAdUsers" };
    protected CheckBox SetDisabledAzureAdDevicesToNonActive = new CheckBox { ID = "SetDisabledAzureAdDevicesToNonActive" };
    protected CheckBox SetNotFoundAzureAdDevicesToNonActive = new CheckBox { ID = "SetNotFoundAzureAdDevicesToNonActive" };
}
