/*
 * Checks website access and fills ViewModel from LS.WS.HoverAsset.Load for the page to render.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Models;
using LS.Models.ViewModels;
using LS.WS;
using Miletra.Kendo.MVVM;

public partial class hoverasset : NoViewStatePage
{
    /// <summary>
    /// Initialized so the field is not null before Page_Load assigns the loader's result.
    /// </summary>
    public HoverAssetViewModel ViewModel = new HoverAssetViewModel();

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

        ViewModel = LS.WS.HoverAsset.Load();
    }
}
