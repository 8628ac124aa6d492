/*
 * User settings page. After the website-access check, LS.WS.Usersettings.Load fills dateformat,
 * webusername, language, agconf, templatetypes and hdSettings through out parameters, replacing
 * the agconf initializer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using LS;
using LS.Enums;
using LS.Models.ScanningTarget;
using LS.WS;

public partial class usersettings : LS.NoViewStatePage
{
    public String dateformat;
	public String webusername;
    public Language language;
    public DataTable agconf = new DataTable();
    public Dictionary<int, int> templatetypes;
    public DataTable hdSettings;

    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckUserWebsiteAccess();
        LS.WS.Usersettings.Load(sender, e, out dateformat, out webusername, out language, out agconf, out templatetypes, out hdSettings);
    }
}
