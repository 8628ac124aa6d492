// Emailactions.aspx (205 Emailactions.2.aspx.cs, base LSPage): the fields its generated field file declared (205
// C__…emailactions.aspx.e5de73ba.0.cs) that the .2 copy reads, and the load of 205 Emailactions.aspx.cs, whose base class
// (NoViewStatePage) the .2 copy does not share, so neither file can join the build beside it.
public partial class Configuration_Emailalerts_Emailactions
{
    public int AlertID;
    public global::System.Data.DataTable Result;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EmailAlerts);
        LS.CF.Emailactions.Load(ref Result);
        if (Request["action"] == "getalertdetails") // the alert's filters (tblAlertDetails), of the load's Result
        {
            AlertID = int.Parse(Request["AlertID"]);
            lstAlertDetails.DataSource = Result;
            lstAlertDetails.DataBind();
        }
    }
}
