/*
 * Code-behind for helpdesk configuration actions. It chooses which permission check to run from
 * the request's type value. It then passes the event arguments, a dictionary and a column list to
 * a shared loader by reference.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;

using LS;
using LS.Enums;


public partial class hdconfig_HdConfigActions : NoViewStatePage
{
    protected HtmlForm alteritemlanguagesfrm;
    protected HtmlForm altertextlanguagesfrm;
    public  Dictionary<int, string[]> langdata;
    public  List<string> cols;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A type of "template" also admits users with helpdesk-settings access; every other value
        // requires the product-key permission.
        if (base.Request["type"] == "template")
            User.Current().CheckOrRolesRedirect(Permission.CanChangeProductKey, Permission.CanAccessHelpdeskSettings);
        else
            User.Current().CheckRoleRedirect(Permission.CanChangeProductKey);

        LS.CF.HdConfigActions.Load( sender, e, ref langdata, ref cols );
    }
}
