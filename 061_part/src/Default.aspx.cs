/*
 * Loads all TsysSerials rows, sorted by Product, into a public table after a read-write permission
 * check.
 */
using LS;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Software_ProductKeys_Default : LS.NoViewStatePage
{
    public DataTable Productkeys;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User user = LS.User.Current();
        user.CheckRoleRedirect(LS.Enums.Permission.rlReadWrite);
        Productkeys = DB.ExecuteDataset("SELECT * FROM TsysSerials ORDER BY Product");
    }
    public string ConvertChecked(string s)
    {
        // Parse accepts only "true" or "false", ignoring case, so "True" gives the attribute and
        // any other text throws.
        if (Boolean.Parse(s) == true) { return "checked='checked'"; } else { return ""; }
    }
}
