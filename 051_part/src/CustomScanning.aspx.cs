/*
 * Fills three data tables, a scanning type and a migration flag through one call to
 * LS.CF.CustomScanning.Load, which writes them into public fields by reference so the page markup
 * can read them after Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.CF;
using LS.Enums;
using System.Web.UI.HtmlControls;

public partial class Scanning_CustomScanning_Default : NoViewStatePage
{
    public DataTable TsysCustomFileScanning;
    public DataTable TsysRegistry;
    public DataTable Tsyseventignore;
    public CustomScanningType Type;
    public bool MigrateToNetworkDiscovery;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.CustomScanning.Load(ref this.TsysCustomFileScanning, ref this.TsysRegistry, ref this.Tsyseventignore, ref Type, ref MigrateToNetworkDiscovery);
    }

    public string ConvertChecked(string enabled)
    {
        // bool.Parse accepts only "True" or "False", ignoring case, so "true" gives an empty
        // string and other text throws.
        if (!bool.Parse(enabled))
            return "";

        return "checked='checked'";
    }
}
