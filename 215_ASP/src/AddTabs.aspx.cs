/*
 * Tab-adding page. On each load it passes the txtTabs control, the page's isGlobal flag and
 * globalConfig to TabActions.LoadAdd, which does all the work.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.WS;
using LS.Models.Helpdesk;
using LS.Security;
using LS.Models.ConfigFiles;
using LS.Models.Asset.HardwareAndSoftwareLists;
using LS.Models.Asset.HardwareAndSoftwareLists.HardwareAndSoftware;
using LS.WS.LS6.AssetData;
using LS.CustomControls;

public partial class AddTabs : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e) {
        TabActions.LoadAdd(txtTabs, this.isGlobal, this.globalConfig);
    }
}
