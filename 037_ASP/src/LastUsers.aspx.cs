/*
 * Serves the recent users page: visitors without PermissionPages access are redirected, and every
 * other request runs LoadContent, which fills dt for the page from the getLastusers command.
 */
using System;
using System.Data;
using System.Web;
using LS;
using LS.WS;
using LS.OpenSQLDB;
using LS.Utility;
using net.miletra.db;

public partial class Lastusers : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
        UserSecurity ut = new UserSecurity();
        if (!ut.AllowAccessTo("PermissionPages"))
            Response.Redirect("../secure.aspx");

		// Both branches load the same data; a refresh request calls Hide instead of Show, and Show
		// runs before LoadContent.
		if (Request.Params["refresh"] != null) {
			this.Hide ("");
			this.LoadContent ();
		} else {
			this.Show ();
			this.LoadContent ();
		}
	}

    protected DataTable dt;

	public void LoadContent()
	{
		HECmd cmd = new HECmd("getLastusers");
        cmd.Parameters.Add(new HECmdParam("@orderby", "lastseen"));
        cmd.Parameters.Add(new HECmdParam("@orderascdesc", "desc"));
        cmd.Parameters.Add(new HECmdParam("@foruser", LS.User.Current().Username));
        // The command gets a fixed order of lastseen descending, the current username and a limit
        // of 30 rows.
        cmd.Parameters.Add(new HECmdParam("@limit", 30, LuParamType.Integer));

		/* get the result */
		dt = LSOpensqlDB.Default.he.Execute_Reader(cmd).Tables [0];
	}
}
