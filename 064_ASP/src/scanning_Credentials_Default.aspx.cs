/*
 * Fills the add-credentials banner flag and the migration flag by ref for the credentials landing
 * page to render.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;

public partial class scanning_Credentials_Default : LS.NoViewStatePage
{
    public bool ShowAddCredentialsBanner;
    public bool MigrateToNetworkDiscovery;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.Credentials.Load(ref ShowAddCredentialsBanner, ref MigrateToNetworkDiscovery);
    }
}
