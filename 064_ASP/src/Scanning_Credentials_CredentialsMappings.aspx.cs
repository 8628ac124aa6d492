/*
 * Hands both public fields by ref to a shared loader, which fills the credential mapping data and
 * the migration flag for the page to render.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Models;

public partial class Scanning_Credentials_CredentialsMappings : LS.NoViewStatePage
{
    public Tuple<int, Dictionary<string, CredentialMapping>> CredentialMappings;
    public bool MigrateToNetworkDiscovery;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.CredentialsMappings.Load(sender, e, ref CredentialMappings, ref MigrateToNetworkDiscovery);
    }
}
