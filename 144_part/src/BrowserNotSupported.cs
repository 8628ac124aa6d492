/*
 * A plain page whose Page_Load is empty, so all its output comes from the markup; Profile and
 * ApplicationInstance only cast the current context objects to their typed forms.
 */
using System;

[global::System.Serializable]
public class BrowserNotSupported : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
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
