/*
 * A page whose load only ends the session; the message itself comes from the markup.
 */
using System;

[global::System.Serializable]
public class InvalidCertificate : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        // Abandon takes effect at the end of the request, so the session is still usable while
        // this page renders.
        this.Session.Abandon();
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
