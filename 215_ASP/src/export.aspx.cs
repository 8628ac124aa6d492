/*
 * Export page. After CheckRoleRedirect for Permission.Webinventory returns, it calls
 * LS.CF.ExportActions.Load with no arguments, so that helper gets whatever it needs on its own,
 * not from this page. Nothing is stored on the page for the markup to read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using System.Timers;
using Microsoft.Win32;
using LS.Controllers;
using LS.Models.Asset;
using EntityThing = LS.Models.Asset.EntityThing;
using LS.Models.Co_Management;
using LS.Models.Helpdesk;
using LS.Models.Asset.Information;
using LS.WS;
using LS.WS.Co_Management;
using LS.WS.Helpdesk;
using LS.WS.LS6.AssetData.DataUpdating;
using LS.WS.RemoteExcecute;
using LS.WS.Misc;
using LS.Models.Linux;
using LS.Models.ScanningTarget;
using LS.Models.Windows;
using LS.Controllers.Azure;
using LS.Controllers.UnitTask;
using LS.Models.Aws;
using Miletra.FeatureToggles;
using LS.Controllers.Aws;
using LS.Controllers.Cluster;
using LS.WS.AgentConfig;
using LS.WS.Windows;
public partial class export : LS.NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e) {
		User.Current().CheckRoleRedirect(Permission.Webinventory);
		LS.CF.ExportActions.Load();

	}
}
