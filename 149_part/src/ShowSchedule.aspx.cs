using System;

using System.Data;
using LS;
using LS.CF;

public partial class Scanning_ScanningMethods_ShowSchedule : LS.NoViewStatePage {
    /// <summary>
    /// Stays null until LoadSchedule assigns it through the ref argument.
    /// </summary>
    public DataRow SchedInformation;

    protected void Page_Load(object sender, EventArgs e) {
        // Checked before loading so a redirected user never triggers the schedule query.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration); //Can't use modify as this is shared to read / modify
        ScanningServerActions.LoadSchedule(sender, e, ref SchedInformation);
    }
}
