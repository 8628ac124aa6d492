/*
 * Checks the current user against the Configuration permission, then loads every news row's id,
 * type, description and enabled flag for the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using LS.Enums;
using LS;
using LS.Controls;
using LS.Controls.Dataview;

public partial class configuration_MainPage_Default : NoViewStatePage
{
    public DataTable dtNews;
    public List<string> Icons = new List<string>();
    public DataTable StandardWidgets;
    public DataTable Widgets;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Configuration);
        // Rows come back in ascending sort order; dtNews stays null until Page_Load has run.
        dtNews = DB.ExecuteDataset("SELECT newsid, type, description, enabled FROM htblnews ORDER BY sort ASC");
    }
}
