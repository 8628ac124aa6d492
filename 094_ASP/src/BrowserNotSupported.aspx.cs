/*
 * A static page that only supplies typed Profile and ApplicationInstance accessors.
 */
using System;
using System.Web.UI;
using LS;

public partial class BrowserNotSupported : NoViewStatePage
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Empty, so the page renders its markup with no server-side work.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
