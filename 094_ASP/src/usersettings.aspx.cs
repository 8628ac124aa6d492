/*
 * Checks website access, then lets LS.WS.Usersettings.Load fill dateformat, webusername, language,
 * agconf, templatetypes and hdSettings by reference for the page to show.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using LS.WS;


public partial class usersettings : NoViewStatePage
{
    public string dateformat;
    public string webusername;
    public LS.Enums.Language language;
    /// <summary>
    /// agconf starts as an empty table, while templatetypes and hdSettings stay null until the
    /// loader assigns them.
    /// </summary>
    public DataTable agconf = new DataTable();
    public Dictionary<int, int> templatetypes;
    public DataTable hdSettings;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmusersettings;


    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.WS.Usersettings.Load(sender, e, ref dateformat, ref webusername, ref language, ref agconf, ref templatetypes, ref hdSettings);
    }
}
