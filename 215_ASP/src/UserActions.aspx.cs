/*
 * User actions page that requires Webedit, unlike the Webinventory check used by several other
 * pages here. LS.WS.UserActions.Load takes no arguments, unlike the Load helpers elsewhere that
 * receive sender and event args.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Models.App_Code.Authorization;
using LS.Models.Asset;
using LS.Models.ConfigFiles;
using LS.Models.Helpdesk;
using LS.Models.Linux;
using LS.Models.ViewModels.Helpdesk;
using LS.Security;
using LS.WS;
using LS.WS.SQL;
using LS.WS.UpdateProperty.Linux;
using LS.CustomControls;
using LS.Models.ConfigFiles.DataSources;
using LS.Models.Windows;
using LS.WS.LS6.AssetData;
using LS.WS.UpdateProperty;
using LS.Controllers.UnitTask;
using LS.Models.ConfigFiles.DataSources.Trigger;
using LS.WS.UpdateProperty.Common;
using Newtonsoft.Json;
using LS.WS.AgentConfig;
using Microsoft.Ajax.Utilities;
using Miletra.FeatureToggles;
using LS.WS.Update;
using LS.Models;
using System.Web.UI;


public partial class UserActions: LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Webedit);
        LS.WS.UserActions.Load();
    }
}
