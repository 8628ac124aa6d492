/*
 * Checks the EmailAlerts permission, then either loads the report list or hands the postback to
 * Addreport.
 */
using System;

public partial class Configuration_Emailalerts_Mailreports : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EmailAlerts);
        if (!IsPostBack)
        {
            // Lists reports whose Sendmail is 0 or NULL, sorted by title; on postbacks Results
            // stays unset.
            Results = LS.DB.ExecuteDataset("Select * From tsysreports  WHERE Sendmail=0 OR Sendmail IS NULL  ORDER BY Reporttitle");
            return;
        }
        LS.CF.Emailactions.Addreport(sender, e);
    }
}
