/*
 * Loads the all-reports widget. Users who have neither Enduser permission nor agent status are
 * sent to noaccess.aspx. Otherwise AllReports.Load fills the public fields below by reference.
 */
using LS;
using LS.Enums;
using LS.Models;
using LS.Widgets;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Widgets_AllReports : BaseControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!User.Current().IsInRole(Permission.Enduser) && !User.Current().IsAgent())
        {
            // The spaces in the appended permission text are already URL-encoded as %20.
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Permission.Enduser) + "%20or%20Agent%20Permissions");
        }

        AllReports.Load(sender, e, ref WidgetForm, ref height, ref reports, ref empty);

        save.Text = Tr.Do("Save Settings");      
    }

    /// <summary>
    /// These are the defaults until Load reassigns them: an empty table, a height of 150 and empty
    /// set to true.
    /// </summary>
    public DataTable reports = new DataTable();
    public int height = 150;
    public bool empty = true;
}
