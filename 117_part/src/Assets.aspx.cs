/*
 * Every request replaces the empty initial view model with the one LS.WS.Assets.Load returns.
 */
using System;
using System.Web.UI;
using LS.Models.ViewModels;

public partial class Assets : LS.NoViewStatePage
{
    public AssetsViewModel ViewModel = new AssetsViewModel();

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = LS.WS.Assets.Load();
    }
}
