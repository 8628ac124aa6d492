/*
 * Checks the current user's Configuration permission, then has ScanningServerActions.LoadOptions
 * fill the three tables, each passed by reference.
 */
using System;

using System.Data;
using LS;
using LS.CF;

public partial class Scanning_ScanningMethods_ShowOptions : LS.NoViewStatePage {
    /// <summary>
    /// Each table starts empty rather than null, so it stays usable if LoadOptions does not replace
    /// it.
    /// </summary>
    public DataTable OptionInformations = new DataTable();
    public DataTable SiteInformation = new DataTable();
    public DataTable ExtraInformation = new DataTable();

    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration); //Can't use modify as this is shared to read / modify
        ScanningServerActions.LoadOptions(sender, e, ref OptionInformations, ref SiteInformation, ref ExtraInformation);
    }
	
}
