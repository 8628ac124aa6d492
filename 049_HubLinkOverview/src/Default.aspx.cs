/*
 * Page code-behind with an empty load handler and no server-side logic.
 */
using System;
using System.Web;
using System.Web.UI;
using LS;
using LS.DAL.HubLink;

public partial class configuration_HubLinkOverview_Default : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
