/*
 * Page for license actions. It checks the license-tracking permission, then fills the currency
 * symbol, license types and results by reference; FormatCurrency formats prices for display.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.Functions;

public partial class configuration_LicenseTracking_LicenseActions : LS.NoViewStatePage
{
    public string currentsymbol;
    public System.Data.DataTable Dtresults, Licensetypes;
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.SettingsLicenseTrackAccess);
        LS.CF.LicenseActions.Load(ref currentsymbol, ref Licensetypes, ref Dtresults);
    }

    /// <summary>
    /// Formats the price as currency in the current culture, removes the given symbol and drops a
    /// zero fraction. Under en-US, "12" with "$" becomes "$12.00", then "12.00", then "12". Invalid
    /// input makes decimal.Parse throw.
    /// </summary>
    protected string FormatCurrency(string priceString, string currencySymbol)
    {
        var priceFormatted = decimal.Parse(priceString).ToString("C2").Replace(currencySymbol, string.Empty).Trim();

        if (priceFormatted.EndsWith("00"))
        {
            priceFormatted = priceFormatted.Substring(0, priceFormatted.Length - 3);
        }
        return priceFormatted;
    }
}
