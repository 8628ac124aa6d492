/*
 * Fills a public field with the Office 365 user named by the upn request value, after a role check
 * and a license check, and turns the user's password profile JSON into readable lines.
 */
using LS;
using LS.Controllers.Office365;
using LS.Models.Office365;

using System;
using System.Web;
using System.Web.SessionState;

public partial class User_Tabs_Office365_General : NoViewStatePage, IRequiresSessionState
{
    // Fields
    public Office365User Office365UserData;

    // Methods
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.OnlyFreeUser);

        // Without feature access the field stays null.
        if (((License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)).HasAccessToFeatures())
        {
            Office365UserData = Office365UserController.GetAllUserData(Request["upn"]);
            if (Office365UserData.PasswordProfile != null)
                Office365UserData.PasswordProfile = ParsePasswordProfile(Office365UserData.PasswordProfile);
        }
    }

    private static string ParsePasswordProfile(string passwordProfile)
    {
        // For example, {"a":true,"@odata.type":"microsoft.graph.passwordProfile"} becomes a:true.
        return passwordProfile.Replace(",\"@odata.type\":\"microsoft.graph.passwordProfile\"", string.Empty).Replace("\"", string.Empty).Replace("{", string.Empty).Replace("}", string.Empty).Replace(",", ",\n");
    }
}
