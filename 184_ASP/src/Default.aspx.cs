/*
 * Code-behind for a helpdesk setup page. Page_Load first runs CheckRoleRedirect with the Admin
 * permission, then passes each public field by ref to LS.WS.HelpdeskSetup.Load, which fills them.
 * ConvertChecked turns a stored boolean string into an HTML checked attribute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public class configuration_HelpdeskSetup_Default : LS.NoViewStatePage
{
    public DataTable DsPriorities;
    public DataRow DsSetup;
    public DataTable DsAgentExclusions;
    public DataTable DsOtherExclusions;
    public Dictionary<int, LS.Models.Helpdesk.EventType> DicEventTypes;
    public DataTable DsTicketTypes;
    public DataTable DsShownClientRelations;
    public DataTable DsSLAs;
    public DataRow businesshours;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Admin);
        // The call must follow the role check so that data is loaded only after it.
        LS.WS.HelpdeskSetup.Load(ref DsPriorities, ref DsSetup,
            ref DsAgentExclusions, ref DsOtherExclusions,
            ref DicEventTypes, ref DsTicketTypes,
            ref DsShownClientRelations,
            ref DsSLAs,
            ref businesshours);
    }

    /// <summary>
    /// TryParse ignores case and leaves b false on null, empty or unparsable text, so "True" gives
    /// "checked='checked'" while "yes" or null gives "".
    /// </summary>
    public string ConvertChecked(string s)
    {
        Boolean b = false;
        Boolean.TryParse(s, out b);
        if (b)
            return "checked='checked'";
        else
            return "";
    }
}
