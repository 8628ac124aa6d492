/*
 * The page load fills three public tables, a scanning type and a migration flag through one
 * by-reference call, and ConvertChecked turns a boolean string into a checkbox attribute.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public partial class Scanning_CustomScanning_Default : NoViewStatePage
{
    public DataTable TsysCustomFileScanning;
    public DataTable TsysRegistry;
    public DataTable Tsyseventignore;
    public Enums.CustomScanningType Type;
    public bool MigrateToNetworkDiscovery;
    protected void Page_Load(object sender, EventArgs e)
    {
        CF.CustomScanning.Load(ref TsysCustomFileScanning, ref TsysRegistry, ref Tsyseventignore, ref Type, ref MigrateToNetworkDiscovery);
    }
    public string ConvertChecked(string enabled)
    {
        // bool.Parse accepts only "true" or "false" in any case with surrounding whitespace, so
        // null or any other text throws instead of returning an empty string.
        if (!bool.Parse(enabled))
        {
            return "";
        }
        return "checked='checked'";
    }
}
