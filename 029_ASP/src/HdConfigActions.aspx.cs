/*
 * Picks the permission check from the "type" request value, then lets LS.CF.HdConfigActions.Load
 * handle the request and fill langdata and cols by ref.
 */
using System;
using System.Collections.Generic;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

public class hdconfig_HdConfigActions : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    public Dictionary<int, string[]> langdata;
    public List<string> cols;
    protected HtmlForm alteritemlanguagesfrm;
    protected HtmlForm altertextlanguagesfrm;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Request["type"] searches the query string, form, cookies and server variables. If the
        // value is missing it is null, which takes the else branch and requires Configuration
        // alone.
        if (Request["type"] == "template")
        {
            // For "template", either of the two permissions is enough.
            LS.User.Current().CheckOrRolesRedirect(new LS.Enums.Permission[] { LS.Enums.Permission.Configuration, LS.Enums.Permission.HelpdeskTemplates });
        }
        else
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        }
        LS.CF.HdConfigActions.Load(sender, e, ref langdata, ref cols);
    }
}
