/*
 * Serves one page of history rows to a user with login permission. It reads an optional start
 * value from the request, falls back to 0 when that value is non-numeric, too large or negative,
 * and fetches up to reclength rows from "web50fullhistory" into DsHistory for the markup.
 */
using System;
using System.Data;

public partial class history : LS.NoViewStatePage
{
    public DataTable DsHistory;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Login);

        if (Request["start"] != null)
        {
            try
            {
                // Non-numeric or out-of-range text makes Convert.ToInt32 throw, so start falls
                // back to 0.
                start = Convert.ToInt32(Request["start"]);
            }
            catch (Exception)
            {
                start = 0;
            }
        }

        // A negative value such as start=-10 becomes 0.
        if (start <= 0)
        {
            start = 0;
        }

        DsHistory = LS.DB.ExecuteObject("web50fullhistory", start, reclength);
    }

    public DataTable dt = new DataTable();

    public int pos = 0;
    public int reclength = 50, rowtel = 0;
    public int oldcomputer = -1;
    public DateTime oldhour = System.DateTime.Now.AddYears(-50);
    public DataColumn mycolumn;
    public int start = 0;
}
