/*
 * Loads the data the User Pages screen renders. After the configuration permission check, it reads
 * the admin and user-action tables and lists every file in the actions folder for the icon picker.
 */
using System;
using System.Data;
using System.IO;

public class Configuration_UserPages_Default : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    public FileInfo[] Iconlist;
    public DataTable Tsysadmins;
    public DataTable Tsysuseractions;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        Tsysadmins = LS.DB.ExecuteDataset("SELECT * FROM tsysadmins", Array.Empty<IDbDataParameter>());
        Tsysuseractions = LS.DB.ExecuteDataset("SELECT * FROM tsysuseractions", Array.Empty<IDbDataParameter>());
        DirectoryInfo actionsDirectory = new DirectoryInfo(Server.MapPath("~/actions"));
        Iconlist = actionsDirectory.GetFiles();
    }

    /// <summary>
    /// TryParse leaves false on failure: "True" or "true" gives checked='checked', while "1" or an
    /// empty value gives an empty string.
    /// </summary>
    public string ConvertChecked(string s)
    {
        bool isChecked = false;
        bool.TryParse(s, out isChecked);
        if (isChecked)
        {
            return "checked='checked'";
        }
        return "";
    }
}
