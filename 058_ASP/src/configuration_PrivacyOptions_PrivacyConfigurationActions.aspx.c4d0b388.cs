/*
 * Base class for the privacy actions endpoint. Page_Load requires the Data_Administrator role
 * through CheckRoleRedirect before it passes ScanServers by reference to LoadActions.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;

public class configuration_PrivacyOptions_PrivacyConfigurationActions : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public List<LS.Models.ScanServer> ScanServers;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Data_Administrator);
        LS.CF.PrivacyOptions.LoadActions(ref ScanServers);
    }
}
