/*
 * Login page code-behind. Page_Load lets LS.WS.Login.Load fill the fields used by the markup and
 * handlers, then sets translated control texts and may prefill the user name. LoginButton_OnClick
 * rejects an empty name and sends built-in admin names to defaultuser_OnClick when adminlogin is
 * set. Otherwise it calls LoginBtnClick with false, while defaultuser_OnClick calls it with true.
 * Exceptions other than ThreadAbortException are logged to a file rather than shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Models;
using LS.Models.App_Code.Authentication;
using LS.Security;
using LS.WS;
using System.DirectoryServices;
using System.Threading;
using LS.WS.Login;
using Miletra.FeatureToggles;
using LS.CustomControls;
using LS.Models.WebsiteCustomization;
using LS.WS.WebsiteCustomization;
using LS.WS.WebsiteCustomization.Helpers;

public partial class login: LS.NoViewStatePage {
    public bool adminlogin;
    public DataRow customlayout;
    public string[] previouslogin = new string[4];
    public string thisdomain = "";
    public bool indomain = true;
    public string hostname = "";
    public bool CloudFirstBlocked;

    protected void Page_Load(object sender, EventArgs e) {
        try {
            General.UnsupportedBrowserRedirect();
            
            LS.WS.Login.Load(sender, e, out adminlogin, out customlayout, out previouslogin, out thisdomain, out indomain, out hostname, out CloudFirstBlocked);

            NameTextBox.Attributes.Add("placeholder", LS.Tr.Do("Username"));

            LoginButton.Text = "WINDOWS " + LS.Strings.UCase(Tr.Do("Login"));

            defaultuser.Text = LS.Strings.UCase(LS.Tr.Do("Built-in Admin"));

            CustomValidator.ErrorMessage = "Invalid login credentials!";

            if (!IsPostBack && previouslogin[0] != null && previouslogin[1] != null && previouslogin[0] + '\\' + previouslogin[1] != @"admin\admin")
                NameTextBox.Text = (String.IsNullOrEmpty(previouslogin[0]) || thisdomain == previouslogin[0] ? "" : previouslogin[0] + '\\') + previouslogin[1];

            userpicbox.ImageUrl = General.PathPrefix() + "images/Unauthenticated.jpg";
      }
      catch (System.Threading.ThreadAbortException) {
        //Ignore this since this is just closing the current thread to create Response.End
      }
      catch (Exception ex) {
            ErrorLogging.LogToFile(ex, "login.aspx Page_Load: Error occurred when logging in.");
       }
    }

    protected void LoginButton_OnClick(object sender, EventArgs e) {
        // An empty name stores a translated error in session and returns before any login attempt.
        if (String.IsNullOrEmpty(NameTextBox.Text)) {
            HttpContext.Current.Session["loginerror"] = Tr.Do("Name not filled in", Tr.TranslationEncoding.Html) + "!";
            return;
        }

        // Page_Load runs before click handlers in the page lifecycle, so adminlogin is already
        // filled in here.
        if (adminlogin && LS.WS.Login.IsAdminUserName(NameTextBox)) {
            defaultuser_OnClick(sender, e);
            return;
        }

        LS.WS.Login.LoginBtnClick(sender, e, NameTextBox, CustomValidator, adminlogin, false);
    }

    protected void defaultuser_OnClick(object sender, EventArgs e) {
        LS.WS.Login.LoginBtnClick(sender, e, NameTextBox, CustomValidator, adminlogin, true);
    }
}
