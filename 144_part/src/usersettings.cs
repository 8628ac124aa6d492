/*
 * A user settings page that checks website access and then lets LS.WS.Usersettings.Load fill six
 * public fields by ref: dateformat, webusername, language, agconf, templatetypes and hdSettings.
 * The markup reads those fields afterwards.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;

[global::System.Serializable]
public class usersettings : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState
{
    public global::System.String dateformat;

    public global::System.String webusername;

    public global::LS.Enums.Language language;

    /// <summary>
    /// This is the only one of the six fields with an initial value. The others stay null or
    /// default unless Load assigns them.
    /// </summary>
    public global::System.Data.DataTable agconf = new global::System.Data.DataTable();

    public global::System.Collections.Generic.Dictionary<System.Int32,System.Int32> templatetypes;

    public global::System.Data.DataTable hdSettings;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmusersettings;

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        // The access check comes first, so Load runs only after it returns.
        global::LS.User.Current().CheckUserWebsiteAccess();
        global::LS.WS.Usersettings.Load((global::System.Object)sender, e, ref this.dateformat, ref this.webusername, ref this.language, ref this.agconf, ref this.templatetypes, ref this.hdSettings);
    }

    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
