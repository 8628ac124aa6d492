/*
 * Code-behind for tab removal. Page_Load calls CheckRoleRedirect for Permission.Webinventory, then
 * passes sender and event args to LS.WS.RemoveTab.Load, which does the removal. The order matters:
 * the helper runs only once the role check has returned. Nothing is stored on the page for the
 * markup to read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Models.Linux;
using LS.Models.Windows;
using LS.WS;
using LS.Models.Helpdesk;
using LS.Models.ConfigFiles;
using LS.Enums;
using LS.Models;
using LS.Security;
using LS.CustomControls;
using LS.Models.ConfigFiles.DataSources;
using LS.Models.Loading;
using LS.WS.LS6.AssetData;
using LS.WS.UpdateProperty;
using LS.WS.UpdateProperty.Common;
using LS.WS.UpdateProperty.HostInformation;
using LS.WS.UpdateProperty.Linux;
using LS.WS.UpdateProperty.Troubleshooting;
using System.Dynamic;
using System.Net.NetworkInformation;
using LS.Controllers.UnitTask;
using LS.Models.ConfigFiles.DataSources.Trigger;
using LS.Models.ScanningTarget;
using LS.WS.AgentConfig;
using LS.WS.Exclude;
using LS.WS.RemoteExcecute;
using LS.WS.SQL;
using LS.WS.UpdateProperty.BootInformation;
using LS.WS.UpdateProperty.ConfigurationManagement;
using LS.WS.UpdateProperty.Network;
using LS.WS.UpdateProperty.UpdateProperty.Other;
using LS.WS.Windows;


public partial class RemoveTab : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Webinventory);
        LS.WS.RemoveTab.Load(sender, e);
    }
}
