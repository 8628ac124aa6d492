/*
 * Renders the bookmarks widget for Enduser or agent users and redirects everyone else. The save
 * caption is set before Bookmarks.Load fills the bookmark data through ref arguments.
 */
using LS;
using LS.Enums;
using LS.Models;
using LS.Widgets;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;

public partial class Controls_bookmarks : BaseControl
{

    /// <summary>
    /// Stays null until Bookmarks.Load assigns it through the ref argument.
    /// </summary>
    public XElement bookmarks;

    protected void Page_Load(object sender, EventArgs e)
    {      
        if (!User.Current().IsInRole(Permission.Enduser) && !User.Current().IsAgent())
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Permission.Enduser) + "%20or%20Agent%20Permissions");
        }

        save.Text = Tr.Do("Save Settings");

        Bookmarks.Load(sender, e, ref WidgetForm, ref bookmarks, ref nrBookmarks);
    }

}
