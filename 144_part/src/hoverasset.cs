/*
 * A page that checks website access and then takes its whole view model from LS.WS.HoverAsset.Load
 * for the markup to render.
 */
using System;
using LS.Models.ViewModels;

[global::System.Serializable]
public class hoverasset : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
{
    /// <summary>
    /// Initialised so the field is not null before Page_Load runs; the result of Load replaces it.
    /// </summary>
    public global::LS.Models.ViewModels.HoverAssetViewModel ViewModel = new global::LS.Models.ViewModels.HoverAssetViewModel();

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        global::LS.User.Current().CheckUserWebsiteAccess();
        this.ViewModel = global::LS.WS.HoverAsset.Load();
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
