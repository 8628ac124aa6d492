/*
 * Serves the mail report picker to users with the configuration permission. The first request
 * lists reports whose Sendmail is 0 or null, sorted by title. A postback hands the event to
 * CF.Emailactions.Addreport instead.
 */
using System;
using System.Data;

using LS;
using LS.Enums;

public partial class Configuration_Emailalerts_Mailreports : NoViewStatePage
{
    public DataTable Results { get; private set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration);

        if (!IsPostBack)
        {
            Results = DB.ExecuteDataset("Select * From tsysreports " +
                                        " WHERE Sendmail=0 OR Sendmail IS NULL " +
                                        " ORDER BY Reporttitle");
        }
        else
        {
            // Results is only filled on the first request, so it stays null on a postback.
            CF.Emailactions.Addreport(sender, e);
        }
    }
}
