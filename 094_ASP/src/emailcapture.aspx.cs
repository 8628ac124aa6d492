/*
 * Builds Querystring, a Base64 form of the cached license's order reference, orderer, edition and
 * asset limit plus the session's asset count. It stays null when no license is cached or the
 * session has no assetcount entry.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using LS;   
using LS.Controllers;
using System.Web;
using System.Text;

public partial class EmailCapture : NoViewStatePage
{
    public string Querystring;

    protected void Page_Load(object sender, EventArgs e)
    {
        License lic = (License)CacheController.GetFromCache(LS.Enums.CacheItem.LandingPageInformation);
        if(lic != null)
        {
            if(LS.User.Current().SessionObjects.ContainsKey("assetcount"))
            {
                StringBuilder emailquery = new StringBuilder();
                // Values are appended as they are, without URL encoding; a null assetcount value
                // leaves "assetcount=" empty.
                emailquery.Append("pid=")
                    .Append(lic.OrderReference)
                    .Append("&email=")
                    .Append(lic.Orderedby)
                    .Append("&licensetype=")
                    .Append(lic.Edition)
                    .Append("&assetlimit=")
                    .Append(lic.Assets)
                    .Append("&assetcount=")
                    .Append(LS.User.Current().SessionObjects["assetcount"]?.ToString());
                // Encoded as UTF-8 and then Base64, so "pid=...&assetcount=250" becomes a single
                // Base64 string.
                byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(emailquery.ToString());
                Querystring = System.Convert.ToBase64String(plainTextBytes);
            }
        }
    }

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
}
