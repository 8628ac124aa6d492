/*
 * Fills the credential tables, the hash error flag and the count through a shared loader.
 * CheckLoginAssigned renders each login for display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public partial class Scanning_Credentials_CurrentCredentials : LS.NoViewStatePage
{
    
    public int amount;
    public bool hasherror;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.CurrentCredentials.Load(sender, e, ref credentials, ref globalcredentials, ref hasherror, ref amount);
    }
    
    public string CheckLoginAssigned(string login)
    {
        // An empty login returns a red marker instead. Any other value is HTML-encoded before it
        // is written into markup.
        if (login == "")
        {
            return "<span class='rred'>no login assigned</span>";
        }
        return base.Server.HtmlEncode(login);
    }
    /// <summary>
    /// Both tables start empty, so they are never null when passed by ref.
    /// </summary>
    public DataTable credentials = new DataTable();
    public DataTable globalcredentials = new DataTable();
}
