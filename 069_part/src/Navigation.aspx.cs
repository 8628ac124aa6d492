/*
 * Checks the viewing permission on load, copies the user's identity and mode flags from the
 * request into public fields, and loads two action tables from the database.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class User_Navigation : LS.NoViewStatePage
{
    public bool ExistsInDatabase;
    public bool Editing;
    public bool IsLocalUser;
    public string Userdomain;
    public string Username;
    public string Upn;
    public int HdUserId;
    public DataTable DsBasic;
    public DataTable DsAdvanced;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewUserInformation);
        // Each flag is true only when its value is exactly "1"; an absent or any other value gives
        // false.
        this.ExistsInDatabase = (Request["existsindatabase"] == "1");
        this.Editing = (Request["edit"] == "1");
        this.IsLocalUser = (Request["islocaluser"] == "1");
        this.Userdomain = Request["userdomain"];
        this.Username = Request["username"];
        // int.Parse throws when hduserid is missing or not a whole number, so the load fails then;
        // "12" gives 12.
        this.HdUserId = int.Parse(Request["hduserid"]);
        this.Upn = Request["upn"];

        // Both tables load without using any of the request values read above.
        this.DsBasic = LS.DB.ExecuteObject("Web50userActionsB", true);
        this.DsAdvanced = LS.DB.ExecuteObject("Web50userActionsA", true);
    }
}
