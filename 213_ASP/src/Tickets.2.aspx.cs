/*
 * Sets up the ticket list page for the current user, turning guests away first. It picks the saved
 * filter named by the filtertabid query value and falls back to filter "0" with noaccessfilter set
 * when that lookup gives null. It then decides whether the priority column shows and which ticket
 * custom fields appear as columns, before running Firstrun.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Principal;

using LS;
using LS.Enums;

public partial class helpdesk_Tickets : System.Web.UI.Page
{
    protected const string HIGHLIGHT = "0";
    protected string filtertabid = "0";
    protected bool noaccessfilter = false;
    protected SearchFilter startfilter = null;
    protected bool showpriority = false;
    protected FirstrunReturn firstrunret = null;
    SearchFilter customfilter = null;
    string showncustomfields = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        User user = LS.User.Current();
        if (user.IsGuest()) General.RespondNoAccess();
        filtertabid = Request.QueryString["filtertabid"];
        if (filtertabid == null) filtertabid = "0";
        startfilter = SearchFilter.FromId(user, filtertabid);
        if (startfilter == null)
        {
            startfilter = SearchFilter.FromId(user, "0");
            noaccessfilter = true;
        }
        if (startfilter.IsShared && user.UserType != UserType.TypeAdministrator && user.IsGuest())
        {
            // guest users cannot view shared filters (that are filters but created by admin)
            startfilter = SearchFilter.FromId(user, "0");
            noaccessfilter = true;
        }
        
        // Non-agents always see priority; agents see it only when they have a group and at least
        // one priority group.
        showpriority = (user.Group != null && Group.PriorityGroups(user).Count > 0) || !user.IsAgent();
        string showncustomfieldsraw = General.GetSetting("ticketcolumncustomfields");
        if (showncustomfieldsraw != null && showncustomfieldsraw != "" && user.IsAgent())
        {
            List<int> customfieldarray = new List<int>();
            // Empty pieces from the setting are skipped, but any other piece that is not an
            // integer makes int.Parse throw.
            foreach (string cfield in showncustomfieldsraw.Split(Convert.ToChar(Constants.piece)))
            {
                if (cfield != "") customfieldarray.Add(int.Parse(cfield));
            }
            // Fields are walked in Order, so the id string follows display order: qualifying
            // fields 7 (order 1) and 3 (order 2) give "7|3|".
            foreach (CustomField customfield in CustomField.AllForTickets().OrderBy(cf => cf.Order).ToList())
            {
                if (customfield.IsPublic || user.IsAdmin)
                {
                    if (cf_is_valid_selectable(customfield) && customfieldarray.Contains(customfield.Id))
                    {
                        showncustomfields += customfield.Id + "|";
                    }
                }
            }
        }
        // Firstrun may set customfilter, since it is passed by reference.
        firstrunret = General.Firstrun(Request, ref customfilter);
        if (firstrunret.Error && firstrunret.ErrorType == "access")
            Response.Redirect("Tickets.aspx?notAllowed=true");
    }

    private bool cf_is_valid_selectable(CustomField custom)
    {
        // Any Access value other than "all", "users" or "admins" makes the field not selectable.
        if (custom.Access == "all" || (custom.Access == "users" && LS.User.Current().IsInRole(Enums.Permission.CustomFiledSelectableByUsers)) || (custom.Access == "admins" && LS.User.Current().UserType == Enums.UserType.TypeAdministrator))
        {
            return true;
        }

        return false;
    }
}
