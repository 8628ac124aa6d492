/*
 * Page whose load passes sender and event args straight to Ping.Load, with no access or role check
 * of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;
using LS.WS;

public partial class ping : LS.NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e) {
		Ping.Load(sender, e);
	}
}
