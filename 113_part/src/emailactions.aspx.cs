/*
 * Serves the email actions page to users with the configuration permission, filling Result by
 * reference through CF.Emailactions.Load.
 */
using System;
using System.Data;

using LS;
using LS.Enums;

public partial class Configuration_Emailalerts_Emailactions : LS.NoViewStatePage
{
    public int AlertID;
    public DataTable Result;
    public DataTable dt;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration);

        CF.Emailactions.Load(ref Result);
    }
}
