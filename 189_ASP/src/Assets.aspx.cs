/*
 * Assets page code-behind whose only step on each load is replacing the default AssetsViewModel
 * with WS.Assets.Load's result, which the markup then reads through the public field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using WS = LS.WS;
using LS.Enums;
using LS.Models.ViewModels;

public partial class Assets : NoViewStatePage
{
    public AssetsViewModel ViewModel = new AssetsViewModel();

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = WS.Assets.Load();
    }
}
