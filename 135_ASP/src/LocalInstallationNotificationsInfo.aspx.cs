/*
 * Page whose load handler is empty, so nothing runs on load.
 */
using System;
using System.Web.UI;

public partial class LocalInstallationNotificationsInfo : LS.NoViewStatePage
{ 
    
    protected void Page_Load(object sender, EventArgs e)
    { 
    }
    
}
